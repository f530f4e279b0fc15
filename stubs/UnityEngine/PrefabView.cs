// Stand-in for the Unity engine (UnityEngine): what a missing prefab asset would have held, read from a small view
// file Resources/<path>.json: layer, tag, colliders, a rigidbody, field values, fields that link other prefabs,
// and the same for named children. Only what a job needs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    static class PrefabView
    {
        [Serializable] class View
        {
            public int layer = -1;
            public string tag;
            public bool rigidbody;
            public List<string> components = new List<string>();
            public List<ColliderView> colliders = new List<ColliderView>();
            public List<Link> links = new List<Link>();
            public List<Child> children = new List<Child>();
        }
        [Serializable] class ColliderView { public bool circle; public Vector2 size = Vector2.one; public Vector2 offset; public float radius = 0.5f; public bool isTrigger; }
        [Serializable] class Link { public string field; public string path; }
        [Serializable] class Child { public string name; public View view; }

        internal static void Apply(Component c, string json)
        {
            var node = System.Text.Json.Nodes.JsonNode.Parse(json);
            Apply(c.gameObject, c, JsonUtility.FromJson<View>(json));
            // "fields" holds plain values for the root component's serialized fields.
            if (node["fields"] is System.Text.Json.Nodes.JsonObject f) JsonUtility.FromJsonOverwrite(f.ToJsonString(), c);
        }

        static void Apply(GameObject go, Component c, View v)
        {
            if (v.layer >= 0) go.layer = v.layer;
            if (!string.IsNullOrEmpty(v.tag)) go.tag = v.tag;
            if (v.rigidbody && go.GetComponent<Rigidbody2D>() == null) go.AddComponent<Rigidbody2D>();
            foreach (var name in v.components)
                Placeholders.Fill(go, AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).First(t => t != null));
            foreach (var cv in v.colliders)
            {
                Collider2D col;
                if (cv.circle) col = go.AddComponent<CircleCollider2D>().With(x => x.radius = cv.radius);
                else col = go.AddComponent<BoxCollider2D>().With(x => x.size = cv.size);
                col.offset = cv.offset;
                col.isTrigger = cv.isTrigger;
            }
            foreach (var l in v.links)
            {
                var f = c.GetType().GetField(l.field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                var load = typeof(Resources).GetMethod(nameof(Resources.Load)).MakeGenericMethod(f.FieldType == typeof(GameObject) ? typeof(Transform) : f.FieldType);
                var target = (Component)load.Invoke(null, new object[] { l.path });
                f.SetValue(c, f.FieldType == typeof(GameObject) ? target.gameObject : target);
            }
            foreach (var ch in v.children)
            {
                var t = go.transform.Find(ch.name);
                Apply(t.gameObject, t, ch.view);
            }
        }

        static T With<T>(this T x, Action<T> a) { a(x); return x; }
    }
}
