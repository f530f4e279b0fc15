// Stand-in for the Unity engine (UnityEngine): what a missing prefab asset would have held, read from a small view
// file Resources/<path>.json: layer, tag, whether it starts active, colliders, a rigidbody and its drag and mass, more components, fields
// that point at a component on the object itself ("own") or at another prefab ("links") rather than at a child, field values of the
// scripts on the object ("fields"), fields that point at an object below it ("refs"), a local position and scale, a button's wired call
// ("onClick"), the state its animator starts in ("animator"), and the same for named children (a child that no field makes is made).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    static class PrefabView
    {
        [Serializable] class View
        {
            public int layer = -1;
            public string tag;
            public bool rigidbody;
            public float drag;
            public float mass = 1;
            public bool active = true;
            public List<ColliderView> colliders = new List<ColliderView>();
            public List<string> components = new List<string>();
            public List<string> own = new List<string>();
            public List<Link> links = new List<Link>();
            public List<Link> refs = new List<Link>();
            public Vector2 position;
            public float scale = 1;
            public string animator;
        }
        [Serializable] class ColliderView { public bool circle; public Vector2 size = Vector2.one; public Vector2 offset; public float radius = 0.5f; public bool isTrigger; }
        [Serializable] class Link { public string field; public string path; }

        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static Component Create(Type type, string name, string json)
        {
            var go = new GameObject(name, true) { _placeholder = true, _asset = true };
            var c = go.AddComponent(type);
            Apply(go, JsonNode.Parse(json));
            return c;
        }

        static void Apply(GameObject go, JsonNode node)
        {
            var v = JsonUtility.FromJson<View>(node.ToJsonString());
            if (v.layer >= 0) go.layer = v.layer;
            if (!string.IsNullOrEmpty(v.tag)) go.tag = v.tag;
            if (!v.active) go.SetActive(false);
            if (v.rigidbody) go.GetComponent<Rigidbody2D>().drag = v.drag; // a placeholder adds the body it is asked for
            if (v.rigidbody) go.GetComponent<Rigidbody2D>().mass = v.mass;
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
            // "fields" holds plain values for the serialized fields of the scripts on the object.
            if (node["fields"] is JsonObject values)
            {
                foreach (var c in go._components.OfType<MonoBehaviour>()) JsonUtility.FromJsonOverwrite(values.ToJsonString(), c);
                // A reference the asset leaves empty (null) holds no blank child either.
                foreach (var (field, value) in values)
                    if (value == null && go.transform._children.FirstOrDefault(t => t.name == field) is Transform blank) EngineLoop.DestroyNow(blank.gameObject);
            }
            // "refs": the field points at the object at that path below this one (as another field does) rather than at a blank child of its own.
            foreach (var r in v.refs)
                foreach (var c in scripts)
                    if (c.GetType().GetField(r.field, Flags) is FieldInfo f)
                    {
                        if (f.GetValue(c) is Component blank && blank.name == r.field) EngineLoop.DestroyNow(blank.gameObject);
                        f.SetValue(c, go.transform.Find(r.path).gameObject.GetComponent(f.FieldType));
                    }
            if (v.position != Vector2.zero) go.transform.localPosition = v.position;
            if (v.scale != 1) go.transform.localScale = Vector3.one * v.scale;
            if (!string.IsNullOrEmpty(v.animator)) go.GetComponent<Animator>().Play(v.animator);
            // "parent": the object hangs under that sibling (a path below the same parent) rather than directly there.
            if (node["parent"] is JsonNode p) go.transform.SetParent(go.transform.parent.Find((string)p), false);
            // "onClick": the object's button shows or hides the object at that path below the prefab's root (a persistent call).
            if (node["onClick"] is JsonObject call)
            {
                var root = go.transform;
                while (root.parent != null) root = root.parent;
                var button = go.GetComponent<UI.Button>() ?? go.AddComponent<UI.Button>();
                (button.m_SetActiveTarget, button.m_SetActiveValue) = (root.Find((string)call["setActive"]).gameObject, (bool)call["value"]);
            }
            if (node["children"] is JsonArray children)
                foreach (var ch in children) Apply((go.transform.Find((string)ch["name"]) ?? Placeholders.AddChild(go.transform, (string)ch["name"])).gameObject, ch["view"]);
        }
    }
}
