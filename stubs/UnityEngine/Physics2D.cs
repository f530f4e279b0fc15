// Stand-in for the Unity engine (UnityEngine): top-down 2D physics — Rigidbody2D moved by its velocity each fixed
// step, box/circle colliders as bounds, trigger and collision messages for overlapping pairs (no push-back),
// overlap and raycast queries, the layer collision matrix over a small named layer table.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;
        public float mass = 1;
        public RigidbodyType2D bodyType;
        internal Vector2? _moveTo;
        public Vector2 position { get => transform.position; set => transform.position = value; }
        public void AddForce(Vector2 force) => AddForce(force, ForceMode2D.Force);
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.fixedDeltaTime;
        public void MovePosition(Vector2 p) => _moveTo = p;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        internal abstract Vector2 HalfSize { get; }
        internal Vector2 Center
        {
            get { var s = transform.lossyScale; return (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y); }
        }
        internal bool Live => enabled && !_destroyed && gameObject.activeInHierarchy;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        /// <summary>
        /// The bounds ignore the transform's rotation, so a turned box is tested as an upright one,
        /// unlike Unity.
        /// </summary>
        internal override Vector2 HalfSize { get { var s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)) / 2; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        /// <summary>
        /// A circle is tested as the square around it, so the corners of that square count as
        /// touching, while Unity tests the true circle.
        /// </summary>
        internal override Vector2 HalfSize { get { var s = transform.lossyScale; var r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); return new Vector2(r, r); } }
    }

    public class Collision2D
    {
        internal Collider2D _collider;
        public Transform transform => _collider.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        public static implicit operator bool(RaycastHit2D h) => h.collider != null;
    }

    public struct LayerMask
    {
        static readonly string[] _names = { "Default", "TransparentFX", "Ignore Raycast", "Player", "Water", "UI", "Enemy" };
        /// <summary>
        /// Layer names come from this fixed table, while Unity reads them from the project's layer
        /// settings. An unknown name gives -1 in both.
        /// </summary>
        public static int NameToLayer(string name) => Array.IndexOf(_names, name);
        public static int GetMask(params string[] names) => names.Select(NameToLayer).Where(i => i >= 0).Aggregate(0, (m, i) => m | 1 << i);
    }

    public static class Physics2D
    {
        static readonly HashSet<(int, int)> _ignored = new HashSet<(int, int)>();
        static HashSet<(Collider2D, Collider2D)> _touching = new HashSet<(Collider2D, Collider2D)>();
        internal static void Reset() { _ignored.Clear(); _touching.Clear(); }

        public static void IgnoreLayerCollision(int a, int b, bool ignore = true)
        {
            if (ignore) { _ignored.Add((a, b)); _ignored.Add((b, a)); }
            else { _ignored.Remove((a, b)); _ignored.Remove((b, a)); }
        }

        static List<Collider2D> Colliders() =>
            EngineLoop.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g._components.OfType<Collider2D>()).Where(c => c.Live).ToList();

        static bool Overlap(Vector2 ca, Vector2 ha, Vector2 cb, Vector2 hb) =>
            Math.Abs(ca.x - cb.x) <= ha.x + hb.x && Math.Abs(ca.y - cb.y) <= ha.y + hb.y;

        /// <summary>
        /// The angle is ignored and the query box stays axis-aligned, while Unity rotates the box
        /// by it.
        /// </summary>
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask) =>
            Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && Overlap(point, size / 2, c.Center, c.HalfSize)).ToArray();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var best = new RaycastHit2D { distance = float.PositiveInfinity };
            var d = direction.normalized;
            foreach (var c in Colliders())
            {
                if ((layerMask & 1 << c.gameObject.layer) == 0) continue;
                // Slab test against the collider's bounds.
                Vector2 min = c.Center - c.HalfSize, max = c.Center + c.HalfSize;
                float t0 = 0, t1 = distance;
                bool hit = true;
                for (int axis = 0; axis < 2 && hit; axis++)
                {
                    float o = axis == 0 ? origin.x : origin.y, v = axis == 0 ? d.x : d.y, lo = axis == 0 ? min.x : min.y, hi = axis == 0 ? max.x : max.y;
                    if (Math.Abs(v) < 1e-8f) { hit = o >= lo && o <= hi; continue; }
                    float a = (lo - o) / v, b = (hi - o) / v;
                    t0 = Math.Max(t0, Math.Min(a, b)); t1 = Math.Min(t1, Math.Max(a, b));
                    hit = t0 <= t1;
                }
                if (hit && t0 < best.distance) best = new RaycastHit2D { collider = c, distance = t0, point = origin + d * t0 };
            }
            return best.collider == null ? default : best;
        }

        /// <summary>One fixed step: move bodies, then send enter/stay/exit messages for the pairs that touch.</summary>
        internal static void F_Step(float dt)
        {
            foreach (var rb in EngineLoop.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g._components.OfType<Rigidbody2D>()).ToList())
            {
                if (rb._moveTo is Vector2 p) { rb.position = p; rb._moveTo = null; continue; }
                if (rb.bodyType == RigidbodyType2D.Static) continue;
                rb.position += rb.velocity * dt;
                if (rb.drag > 0) rb.velocity *= 1 / (1 + rb.drag * dt);
            }
            var cols = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    if (a.gameObject == b.gameObject || _ignored.Contains((a.gameObject.layer, b.gameObject.layer))) continue;
                    // Colliders on one body (its children included) never touch each other.
                    if (a.attachedRigidbody == b.attachedRigidbody) continue;
                    if (Overlap(a.Center, a.HalfSize, b.Center, b.HalfSize)) now.Add((a, b));
                }
            // Set first: a message that switches an object off ends that object's pairs among these (F_EndContacts).
            var (was, gone) = (_touching, _touching.Where(p => !now.Contains(p)).ToList());
            _touching = now;
            foreach (var p in now.ToList()) if (now.Contains(p)) Notify(p.Item1, p.Item2, was.Contains(p) ? "Stay" : "Enter");
            foreach (var (a, b) in gone) Notify(a, b, "Exit");
        }

        /// <summary>Switching an object off ends its colliders' contacts at once (Exit now); switched on, they start afresh.</summary>
        internal static void F_EndContacts()
        {
            foreach (var (a, b) in _touching.Where(p => !p.Item1.Live || !p.Item2.Live).ToList()) { _touching.Remove((a, b)); Notify(a, b, "Exit"); }
        }

        static void Notify(Collider2D a, Collider2D b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                if (self._destroyed || other._destroyed) continue;
                object arg = trigger ? other : new Collision2D { _collider = other };
                var msg = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
                // The collider's object hears it, and so does the object of the body it belongs to.
                var body = self.attachedRigidbody?.gameObject;
                var targets = body != null && body != self.gameObject ? self.gameObject._components.Concat(body._components) : self.gameObject._components;
                foreach (var m in targets.OfType<MonoBehaviour>().ToList())
                    if (m.enabled && !m._destroyed && (phase == "Exit" || m.gameObject.activeInHierarchy)) EngineLoop.Send(m, msg, arg);
            }
        }
    }
}
