// Stands in for the engine's UI event system (UnityEngine.EventSystems): pointer handler interfaces,
// event data, UIBehaviour, and EventSystem with the pointer driver that the host and tests use
// (Click, PointerDown, PointerUp, Hover) in place of a real mouse or touch screen.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => enabled && gameObject.activeInHierarchy;
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        /// <summary>Screen position; by default the position of the object the driver targets.</summary>
        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
        public InputButton button { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject rawPointerPress { get; set; }
        public GameObject pointerEnter { get; set; }
    }

    public class EventSystem
    {
        public static EventSystem current { get; set; } = new EventSystem();

        static int _dispatching;
        static readonly List<PointerEventData> _held = new List<PointerEventData>();
        static GameObject _hover;

        /// <summary>True while a driven pointer event is being handled, while a pointer is held
        /// down on a live object, or while the pointer hovers one.</summary>
        public bool IsPointerOverGameObject() =>
            _dispatching > 0 || _held.Exists(e => F_Alive(e.rawPointerPress)) || F_Alive(_hover);
        public bool IsPointerOverGameObject(int pointerId) => IsPointerOverGameObject();

        static bool F_Alive(GameObject go) => go != null && go.activeInHierarchy;
        static bool F_On(Component c) => !(c is Behaviour b) || b.enabled;

        /// <summary>A pointer reaches an active object unless an enabled CanvasGroup on it or a parent blocks raycasts.</summary>
        public static bool CanReach(GameObject target)
        {
            if (!F_Alive(target)) return false;
            for (var t = target.transform; t != null; t = t.parent)
                foreach (var g in t.GetComponents<CanvasGroup>())
                    if (g.enabled && !g.blocksRaycasts) return false;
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

        static PointerEventData F_Data(GameObject go, Vector2? position) =>
            new PointerEventData(current) { position = position ?? (Vector2)go.transform.position };

        /// <summary>Presses a pointer on target: sends pointer down and holds it until PointerUp(target).
        /// False if the pointer does not reach target.</summary>
        public static bool PointerDown(GameObject target, Vector2? position = null)
        {
            if (!CanReach(target)) return false;
            if (_held.Exists(x => x.rawPointerPress == target)) return true;
            var e = F_Data(target, position);
            e.pressPosition = e.position;
            e.rawPointerPress = target;
            e.pointerPress = F_Handler<IPointerDownHandler>(target) ?? F_Handler<IPointerClickHandler>(target);
            _held.Add(e);
            F_Send<IPointerDownHandler>(e.pointerPress, h => h.OnPointerDown(e));
            return true;
        }

        /// <summary>Releases the pointer held on target: pointer up goes to the object that took the press,
        /// then pointer click if the release is on the same click handler. False if nothing was held there
        /// or the release does not reach target.</summary>
        public static bool PointerUp(GameObject target, Vector2? position = null)
        {
            var e = _held.Find(x => x.rawPointerPress == target);
            if (e == null) return false;
            _held.Remove(e);
            bool reached = CanReach(target);
            e.position = position ?? (reached ? (Vector2)target.transform.position : e.position);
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

        /// <summary>Pointer down, up and click on target (a Button invokes onClick, a Toggle flips).
        /// False if the click does not reach target.</summary>
        public static bool Click(GameObject target) => PointerDown(target) && PointerUp(target);

        /// <summary>Moves the pointer over target (null: over nothing): pointer exit to the objects
        /// left, pointer enter to the objects entered (the target and its parents).</summary>
        public static bool Hover(GameObject target)
        {
            if (!CanReach(target)) target = null;
            var old = F_Chain(_hover); var now = F_Chain(target);
            _hover = target;
            var e = target == null ? new PointerEventData(current) : F_Data(target, null);
            e.pointerEnter = target;
            foreach (var go in old) if (!now.Contains(go)) F_Send<IPointerExitHandler>(go, h => h.OnPointerExit(e));
            foreach (var go in now) if (!old.Contains(go)) F_Send<IPointerEnterHandler>(go, h => h.OnPointerEnter(e));
            return target != null;
        }

        static List<GameObject> F_Chain(GameObject go)
        {
            var l = new List<GameObject>();
            for (var t = go == null ? null : go.transform; t != null; t = t.parent) l.Add(t.gameObject);
            return l;
        }

        /// <summary>Scene reset: forgets held pointers and the hovered object.</summary>
        internal static void F_Reset() { _held.Clear(); _hover = null; _dispatching = 0; }
    }
}
