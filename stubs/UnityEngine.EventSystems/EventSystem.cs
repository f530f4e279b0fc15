// Stands in for the engine's UI event system (UnityEngine.EventSystems): pointer handler interfaces,
// event data, and EventSystem with the pointer driver that the host and tests use (Click, PointerDown,
// PointerUp, MoveTo) in place of a real mouse or touch screen.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }

    public class PointerEventData
    {
        /// <summary>Screen position: the position of the object the driver targets.</summary>
        public Vector2 position { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject rawPointerPress { get; set; }
    }

    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        static int _dispatching;
        static readonly List<PointerEventData> _held = new List<PointerEventData>();

        /// <summary>True while a driven pointer event is being handled, or while a pointer is held
        /// down on a live object.</summary>
        public bool IsPointerOverGameObject() => _dispatching > 0 || _held.Exists(e => F_Alive(e.rawPointerPress));

        static bool F_Alive(GameObject go) => go != null && go.activeInHierarchy;
        static bool F_On(Component c) => !(c is Behaviour b) || b.enabled;

        /// <summary>A pointer reaches an active object unless it or a parent is scaled to nothing or has an enabled CanvasGroup that blocks no raycasts.</summary>
        static bool F_Reach(GameObject target)
        {
            if (!F_Alive(target)) return false;
            for (var t = target.transform; t != null; t = t.parent)
                if (t.localScale.x == 0 || t.localScale.y == 0 || t.GetComponents<CanvasGroup>().Any(g => g.enabled && !g.blocksRaycasts)) return false;
            return true;
        }

        /// <summary>The object that handles T: the target or its nearest parent with an enabled T component.</summary>
        static GameObject F_Handler<T>(GameObject go) where T : class
        {
            for (var t = go == null ? null : go.transform; t != null; t = t.parent)
                foreach (var c in t.GetComponents<Component>())
                    if (c is T && F_On(c)) return t.gameObject;
            return null;
        }

        static void F_Send<T>(GameObject go, Action<T> f) where T : class
        {
            if (go == null) return;
            _dispatching++;
            try { foreach (var c in go.GetComponents<Component>()) if (c is T h && F_On(c)) EngineLoop.Guard(() => f(h)); }
            finally { _dispatching--; }
        }

        /// <summary>Presses a pointer on target: sends pointer down and holds it until PointerUp(target).
        /// False if the pointer does not reach target.</summary>
        public static bool PointerDown(GameObject target)
        {
            MoveTo(F_Reach(target) ? target : null);
            if (!F_Reach(target)) return false;
            if (_held.Exists(x => x.rawPointerPress == target)) return true;
            var e = new PointerEventData { position = target.transform.position, rawPointerPress = target };
            e.pointerPress = F_Handler<IPointerDownHandler>(target) ?? F_Handler<IPointerClickHandler>(target);
            _held.Add(e);
            F_Send<IPointerDownHandler>(e.pointerPress, h => h.OnPointerDown(e));
            return true;
        }

        /// <summary>Releases the pointer held on target, moved by drag from it: pointer up goes to the object that took the press,
        /// then pointer click if the release is on the same click handler. False if nothing was held there
        /// or the release does not reach target.</summary>
        public static bool PointerUp(GameObject target, Vector2 drag = default)
        {
            var e = _held.Find(x => x.rawPointerPress == target);
            if (e == null) return false;
            _held.Remove(e);
            bool reached = F_Reach(target);
            if (reached) e.position = (Vector2)target.transform.position + drag;
            _dispatching++;
            try
            {
                F_Send<IPointerUpHandler>(e.pointerPress, h => h.OnPointerUp(e));
                if (reached && e.pointerPress != null && F_Handler<IPointerClickHandler>(target) == e.pointerPress)
                    F_Send<IPointerClickHandler>(e.pointerPress, h => h.OnPointerClick(e));
            }
            finally { _dispatching--; }
            return reached;
        }

        static GameObject _over;
        /// <summary>Moves the pointer onto target (null: onto no object): pointer exit goes to the objects it leaves
        /// (the old one and its parents), pointer enter to those it comes onto.</summary>
        public static void MoveTo(GameObject target)
        {
            List<GameObject> old = F_Chain(_over), now = F_Chain(target);
            _over = target;
            var e = new PointerEventData { position = target != null ? target.transform.position : Vector3.zero };
            foreach (var go in old) if (!now.Contains(go)) F_Send<IPointerExitHandler>(go, h => h.OnPointerExit(e));
            foreach (var go in now) if (!old.Contains(go)) F_Send<IPointerEnterHandler>(go, h => h.OnPointerEnter(e));
        }

        static List<GameObject> F_Chain(GameObject go)
        {
            var list = new List<GameObject>();
            for (var t = go != null ? go.transform : null; t != null; t = t.parent) list.Add(t.gameObject);
            return list;
        }

        /// <summary>Pointer down, up and click on target (a Button invokes onClick, a Toggle flips).
        /// False if the click does not reach target.</summary>
        public static bool Click(GameObject target) => PointerDown(target) && PointerUp(target);

        /// <summary>Scene reset: forgets held pointers.</summary>
        internal static void F_Reset() { _held.Clear(); _dispatching = 0; _over = null; }
    }
}
