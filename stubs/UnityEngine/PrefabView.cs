// Stand-in for the Unity engine (UnityEngine): what a missing prefab asset would have held, read from a small view
// file Resources/<path>.json: layer, tag, colliders, a rigidbody, more components, fields that point at a component
// on the object itself ("own") or at another prefab ("links") rather than at a child, field values of the main
// component ("fields"), and the same for named children. Only what a job needs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    static class PrefabView
    {
        [Serializable] class View
        {
            public int layer = -1;
            public string tag;
            public bool rigidbody;
            public List<ColliderView> colliders = new List<ColliderView>();
            public List<string> components = new List<string>();
            public List<string> own = new List<string>();
            public List<Link> links = new List<Link>();
            public List<Child> children = new List<Child>();
        }
        [Serializable] class ColliderView { public bool circle; public Vector2 size = Vector2.one; public Vector2 offset; public float radius = 0.5f; public bool isTrigger; }
        [Serializable] class Link { public string field; public string path; }
        [Serializable] class Child { public string name; public View view; }

        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static Component Create(Type type, string name, string json)
        {
            var go = new GameObject(name, true) { _placeholder = true, _asset = true };
            var c = go.AddComponent(type);
            Apply(go, JsonUtility.FromJson<View>(json));
            // "fields" holds plain values for the main component's serialized fields.
            if (System.Text.Json.Nodes.JsonNode.Parse(json)["fields"] is System.Text.Json.Nodes.JsonObject f)
                JsonUtility.FromJsonOverwrite(f.ToJsonString(), c);
            return c;
        }

        static void Apply(GameObject go, View v)
        {
            if (v.layer >= 0) go.layer = v.layer;
            if (!string.IsNullOrEmpty(v.tag)) go.tag = v.tag;
            if (v.rigidbody && go.GetComponent<Rigidbody2D>() == null) go.AddComponent<Rigidbody2D>();
            foreach (var cv in v.colliders)
            {
                Collider2D col = cv.circle ? go.AddComponent<CircleCollider2D>() : go.AddComponent<BoxCollider2D>();
                if (col is CircleCollider2D circle) circle.radius = cv.radius; else ((BoxCollider2D)col).size = cv.size;
                col.offset = cv.offset;
                col.isTrigger = cv.isTrigger;
            }
            foreach (var name in v.components)
            {
                var t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).First(x => x != null);
                if (go.GetComponent(t) == null) go.AddComponent(t);
            }
            var scripts = go._components.OfType<MonoBehaviour>().ToList();
            foreach (var c in scripts)
            {
                foreach (var field in v.own)
                    if (c.GetType().GetField(field, Flags) is FieldInfo f)
                        f.SetValue(c, f.FieldType == typeof(GameObject) ? go : go.GetComponent(f.FieldType) ?? go.AddComponent(f.FieldType));
                foreach (var l in v.links)
                    if (c.GetType().GetField(l.field, Flags) is FieldInfo f)
                    {
                        var load = typeof(Resources).GetMethod(nameof(Resources.Load)).MakeGenericMethod(f.FieldType == typeof(GameObject) ? typeof(Transform) : f.FieldType);
                        var target = (Component)load.Invoke(null, new object[] { l.path });
                        f.SetValue(c, f.FieldType == typeof(GameObject) ? target.gameObject : target);
                    }
            }
            foreach (var c in scripts) Placeholders.Fill(go, c.GetType());
            foreach (var ch in v.children)
            {
                var t = go.transform.Find(ch.name);
                Apply(t.gameObject, ch.view);
            }
        }
    }
}
