// Stand-in for the Unity engine (UnityEngine): the object model — Object, GameObject, Component, Behaviour,
// MonoBehaviour, ScriptableObject, Transform, RectTransform — with the engine's null for destroyed objects,
// Instantiate (copies the tree and serialized fields, remapping references inside the copy) and the
// placeholders for missing scene and prefab assets: each empty serialized reference gets a blank child, or, for a
// field named as a prefab, an inactive template.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        internal bool _destroyed;
        public virtual string name { get => _name; set => _name = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o._destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Copy(original, parent, null, default);
        static T Copy<T>(T original, Transform parent, Vector3? position, Quaternion rotation) where T : Object
        {
            var go = original is Component c ? c.gameObject : original as GameObject;
            if (go == null) throw new ArgumentException("Instantiate: not a GameObject or Component");
            var map = new Dictionary<object, object>();
            var copy = Cloning.CopyTree(go, map);
            copy.name = go.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, false);
            copy.transform.localPosition = go.transform.localPosition;
            // Placed before its Awake, which sees the given position.
            if (position is Vector3 p) { copy.transform.position = p; copy.transform.rotation = rotation; }
            EngineLoop.Activate(copy);
            return (T)map[original];
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Instantiate(original, position, rotation, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Copy(original, parent, position, rotation);
        public static void Destroy(Object obj) { if (obj) EngineLoop.ScheduleDestroy(obj); }
        /// <summary>
        /// Only components are searched, so FindObjectsOfType&lt;GameObject&gt;() gives an empty
        /// array here, while Unity returns the active GameObjects. FindObjectOfType below likewise
        /// gives null for GameObject.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            EngineLoop.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g._components).OfType<T>().ToArray();
        public static T FindObjectOfType<T>() where T : Object =>
            EngineLoop.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g._components).OfType<T>().FirstOrDefault();
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Only creates the instance: Unity's CreateInstance also calls the new object's Awake and
        /// OnEnable, which this stub never sends.
        /// </summary>
        public static ScriptableObject CreateInstance(Type t) => (ScriptableObject)Activator.CreateInstance(t, true);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        /// <summary>Stands for a missing asset: answers engine-component and child look-ups by adding them.</summary>
        internal bool _placeholder;
        /// <summary>A prefab template outside the scene (never active, gets no messages).</summary>
        internal bool _asset;
        public int layer;
        /// <summary>
        /// Any string is accepted here, while Unity throws when a tag that is not defined in the
        /// project's tag list is assigned.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool rect)
        {
            this.name = name;
            transform = rect ? new RectTransform() : new Transform();
            transform.gameObject = this;
            _components.Add(transform);
            EngineLoop.Register(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (!t.gameObject._activeSelf || t.gameObject._destroyed || (t.parent == null && t.gameObject._asset)) return false;
                return true;
            }
        }
        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            var was = activeInHierarchy;
            _activeSelf = value;
            if (!was && activeInHierarchy) EngineLoop.Activate(this);
            else if (was && !activeInHierarchy) { EngineLoop.Deactivate(this); Physics2D.F_EndContacts(); }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) || type == typeof(Transform)) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            _components.Add(c);
            if (activeInHierarchy) EngineLoop.Wake(c);
            return c;
        }
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (var c in _components) if (type.IsInstanceOfType(c) && !c._destroyed) return c;
            // On a placeholder object, a missing engine component is added and returned, whereas
            // Unity's GetComponent gives null when the component is absent.
            if (_placeholder && Placeholders.IsEngineComponent(type)) return AddComponent(type);
            return null;
        }
        public T[] GetComponents<T>() => _components.Where(c => !c._destroyed).OfType<T>().ToArray();
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null && !(component is Object o && !o); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;
        public bool CompareTag(string t) => gameObject.tag == t;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>()
        {
            foreach (var c in GetComponentsInChildren<T>(false)) return c;
            var go = gameObject;
            return go._placeholder && Placeholders.IsEngineComponent(typeof(T)) ? go.GetComponent<T>() : default;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            void Walk(Transform t)
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy && !IsInAsset(t)) return;
                foreach (var c in t.gameObject._components) if (c is T x && !c._destroyed) list.Add(x);
                foreach (var ch in t._children) Walk(ch);
            }
            Walk(transform);
            return list.ToArray();
        }
        static bool IsInAsset(Transform t) { while (t.parent != null) t = t.parent; return t.gameObject._asset; }
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                foreach (var c in t.gameObject._components) if (c is T x && !c._destroyed) return x;
            return default;
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (gameObject.activeInHierarchy && this is MonoBehaviour m) EngineLoop.Send(m, value ? "OnEnable" : "OnDisable");
            }
        }
        internal void SetEnabledSilently(bool v) => _enabled = v;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken, _started;
        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine, false);
        /// <summary>Stops c only if this behaviour started it, as in the engine.</summary>
        public void StopCoroutine(Coroutine c) { if (c != null && (object)c._owner == this) c._stopped = true; }
        public void StopAllCoroutines() => EngineLoop.StopCoroutines(this, c => !c._invoke);
        public void Invoke(string methodName, float time)
        {
            IEnumerator Run() { yield return new WaitForSeconds(time); EngineLoop.Send(this, methodName); }
            EngineLoop.StartCoroutine(this, Run(), true);
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => _parent; set => SetParent(value, true); }
        /// <summary>
        /// With worldPositionStays only the world position is kept. Unity also keeps world rotation
        /// and scale, which here stay as local values under the new parent and so change in world
        /// space.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            var pos = position;
            var was = gameObject.activeInHierarchy;
            _parent?._children.Remove(this);
            _parent = p;
            p?._children.Add(this);
            if (worldPositionStays) position = pos;
            if (was && !gameObject.activeInHierarchy) EngineLoop.Deactivate(gameObject);
            else if (!was && gameObject.activeInHierarchy) EngineLoop.Activate(gameObject);
        }
        public Vector3 lossyScale
        {
            get { var s = _parent?.lossyScale ?? Vector3.one; return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z); }
        }
        public Quaternion rotation
        {
            get => _parent == null ? localRotation : _parent.rotation * localRotation;
            // Under a parent only the z angle survives the set, and the position setter below
            // likewise undoes only the parent's z rotation. Unity keeps the full 3D rotation in
            // both.
            set => localRotation = _parent == null ? value : Quaternion.Euler(0, 0, value.eulerAngles.z - _parent.rotation.eulerAngles.z);
        }
        public Vector3 position
        {
            get
            {
                if (_parent == null) return localPosition;
                var s = _parent.lossyScale;
                return _parent.position + _parent.rotation * new Vector3(localPosition.x * s.x, localPosition.y * s.y, localPosition.z * s.z);
            }
            set
            {
                if (_parent == null) { localPosition = value; return; }
                var s = _parent.lossyScale;
                var d = Quaternion.Euler(0, 0, -_parent.rotation.eulerAngles.z) * (value - _parent.position);
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }
        /// <summary>
        /// This property is write-only here and turns only about z. Unity's transform.right also
        /// has a getter, and its setter turns the transform in 3D so its x axis points along the
        /// value.
        /// </summary>
        public Vector3 right { set => rotation = Quaternion.Euler(0, 0, MathF.Atan2(value.y, value.x) * Mathf.Rad2Deg); }
        /// <summary>
        /// For a placeholder, an index past the end adds blank children named Child0, Child1 and so
        /// on until it exists. On any other object an index out of range throws the list's
        /// ArgumentOutOfRangeException, where Unity reports the child as out of bounds.
        /// </summary>
        public Transform GetChild(int index)
        {
            while (gameObject._placeholder && index >= _children.Count) Placeholders.AddChild(this, "Child" + _children.Count);
            return _children[index];
        }
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                var next = t._children.FirstOrDefault(c => c.name == part && !c._destroyed);
                // Under a placeholder, a missing path part is created as a blank child, where
                // Unity would end the search with null.
                if (next == null && t.gameObject._placeholder) next = Placeholders.AddChild(t, part);
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public IEnumerator GetEnumerator() => _children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform { }

    /// <summary>Builds the placeholders that stand for missing scene and prefab assets.</summary>
    public static class Placeholders
    {
        static readonly Assembly _engine = typeof(Object).Assembly;
        internal static bool IsEngineComponent(Type t) => t.Assembly == _engine && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract;

        internal static Transform AddChild(Transform parent, string name)
        {
            var go = new GameObject(name, true) { _placeholder = true };
            go.transform.SetParent(parent, false);
            return go.transform;
        }

        /// <summary>A new placeholder object holding T, as a scene or prefab would: its null serialized references
        /// to components or objects each get a blank child named after the field.</summary>
        public static T Create<T>(string name) where T : Component => (T)Create(typeof(T), name, false);
        public static Component Create(Type type, string name, bool asset)
        {
            var go = new GameObject(name, true) { _placeholder = true, _asset = asset, _activeSelf = true };
            var c = Fill(go, type, new HashSet<Type>());
            if (!asset && go.activeInHierarchy) EngineLoop.Activate(go);
            return c;
        }

        static int _linkDepth;
        internal static Component Fill(GameObject go, Type type, HashSet<Type> path = null)
        {
            var wasAsset = go._asset;
            go._asset = true; // no messages while the tree is being filled
            var c = go.GetComponent(type) ?? go.AddComponent(type);
            path ??= new HashSet<Type>();
            path.Add(type);
            foreach (var f in Cloning.SerializedFields(type))
            {
                var ft = f.FieldType;
                var v = f.GetValue(c);
                if (v == null && (ft == typeof(string))) f.SetValue(c, "");
                else if (v == null && Cloning.IsList(ft)) f.SetValue(c, ft.IsArray ? Array.CreateInstance(ft.GetElementType(), 0) : Activator.CreateInstance(ft));
                if (v is Object o && o) continue;
                if (f.Name.Contains("Prefab") && (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft)))
                {
                    // A field named as a prefab links another asset: an inactive template, not a child.
                    if (_linkDepth > 2) continue;
                    _linkDepth++;
                    var link = Create(ft == typeof(GameObject) ? typeof(Transform) : ft, f.Name, true);
                    _linkDepth--;
                    f.SetValue(c, ft == typeof(GameObject) ? link.gameObject : link);
                }
                else if (ft == typeof(GameObject)) f.SetValue(c, AddChild(go.transform, f.Name).gameObject);
                else if (typeof(Transform).IsAssignableFrom(ft)) f.SetValue(c, AddChild(go.transform, f.Name));
                else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && !path.Contains(ft))
                    f.SetValue(c, Fill(AddChild(go.transform, f.Name).gameObject, ft, path));
            }
            path.Remove(type);
            go._asset = wasAsset;
            return c;
        }
    }

    static class Cloning
    {
        static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();
        internal static bool IsList(Type t) => t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>));

        /// <summary>Public or [SerializeField] instance fields, as the engine serializes them.</summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            if (_fields.TryGetValue(type, out var r)) return r;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object) && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && (f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly) list.Add(f);
            return _fields[type] = list.ToArray();
        }

        /// <summary>The engine components' own values (a collider's size, a text's string), all kept by a copy.</summary>
        static IEnumerable<FieldInfo> EngineFields(Type type)
        {
            for (var t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                if (t.Assembly == typeof(Object).Assembly)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsInitOnly) yield return f;
        }

        internal static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var pairs = new List<(GameObject, GameObject)>();
            GameObject Copy(GameObject s, Transform parent)
            {
                var d = new GameObject(s.name, s.transform is RectTransform)
                { _placeholder = s._placeholder, _activeSelf = s._activeSelf, layer = s.layer, tag = s.tag, _asset = true };
                map[s] = d; map[s.transform] = d.transform;
                if (parent != null) d.transform.SetParent(parent, false);
                d.transform.localPosition = s.transform.localPosition;
                d.transform.localRotation = s.transform.localRotation;
                d.transform.localScale = s.transform.localScale;
                foreach (var c in s._components)
                {
                    if (c is Transform || c._destroyed) continue;
                    var n = (Component)Activator.CreateInstance(c.GetType(), true);
                    n.gameObject = d;
                    d._components.Add(n);
                    map[c] = n;
                }
                pairs.Add((s, d));
                foreach (var ch in s.transform._children.ToList()) if (!ch._destroyed) Copy(ch.gameObject, d.transform);
                return d;
            }
            var root = Copy(src, null);
            foreach (var (s, d) in pairs)
            {
                d._asset = false;
                for (int i = 0; i < s._components.Count; i++)
                {
                    var c = s._components[i];
                    if (c is Transform || !map.TryGetValue(c, out var n)) continue;
                    if (c is Behaviour b) ((Behaviour)n).SetEnabledSilently(b.enabled);
                    CopyFields(c, n, c.GetType(), map);
                }
            }
            return root;
        }

        static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
        {
            var fields = typeof(Component).IsAssignableFrom(type) ? SerializedFields(type).Where(f => Kept(f.FieldType)).Concat(EngineFields(type))
                : type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            foreach (var f in fields) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        /// <summary>A type the engine serializes, so a copy carries it; a field of another type (a plain class such as a state
        /// machine, a dictionary, a delegate) keeps the new object's own initial value rather than sharing the original's.</summary>
        static bool Kept(Type t) => t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
            || (IsList(t) ? Kept(t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0])
                : t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && !typeof(IDictionary).IsAssignableFrom(t));

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum || v is Delegate) return v;
            if (v is Object) return map.TryGetValue(v, out var m) ? m : v;
            if (v is Array a)
            {
                var r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map), i);
                return r;
            }
            if (v is IList l && IsList(v.GetType()))
            {
                var r = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in l) r.Add(CopyValue(x, map));
                return r;
            }
            if (v.GetType().IsValueType) return v;
            if (v.GetType().IsDefined(typeof(SerializableAttribute), false) && v.GetType().GetConstructor(Type.EmptyTypes) != null)
            {
                var r = Activator.CreateInstance(v.GetType(), true);
                CopyFields(v, r, v.GetType(), map);
                return r;
            }
            return v;
        }
    }
}
