// Stand-in for the Unity engine (UnityEngine): the player's frame loop on simulated time, the lifecycle messages
// (found by name on each MonoBehaviour), coroutines and pending destroys. The host and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour _owner;
        internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        internal float _wait;
        internal bool _realtime, _stopped, _done, _invoke;
        internal Coroutine _waitFor;
    }

    public static class EngineLoop
    {
        /// <summary>Simulated seconds per frame (also the fixed step).</summary>
        public const float Step = 0.02f;
        static readonly List<GameObject> _all = new List<GameObject>();
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly List<Object> _destroys = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();

        internal static void Register(GameObject go) => _all.Add(go);
        internal static IEnumerable<GameObject> SceneObjects() => _all.Where(g => !g._destroyed).ToList();

        /// <summary>Closes the scene: forgets every object, coroutine, tween and input state, and resets time.</summary>
        public static void Reset()
        {
            // Objects are only marked destroyed, with no OnDisable or OnDestroy, unlike unloading
            // a scene in Unity.
            foreach (var g in _all) { g._destroyed = true; foreach (var c in g._components) c._destroyed = true; }
            _all.Clear(); _coroutines.Clear(); _destroys.Clear();
            Time.timeScale = 1;
            Time.deltaTime = Step; Time.unscaledDeltaTime = Step;
            Random.InitState(1);
            Resources.Clear();
            PlayerPrefs.Reload();
            Physics2D.Reset();
            AudioListener.pause = false;
            Debug.unityLogger.logEnabled = true;
            Application.Reset();
            DG.Tweening.DOTween.F_Clear();
            InputSystem.InputSystem.F_Reset();
        }

        /// <summary>Runs frames until the given span of simulated time has passed.</summary>
        public static void Run(float seconds)
        {
            // Rounds up, with a small tolerance for float error, and always runs at least one
            // frame; at Step 0.02, Run(0.05) gives 3 frames and Run(0.04) gives 2.
            for (int i = 0, n = Math.Max(1, (int)Math.Ceiling(seconds / Step - 1e-3)); i < n; i++) Frame();
        }

        /// <summary>One frame: input, Start, FixedUpdate + physics, Update, coroutines, animators, tweens, LateUpdate, destroys.</summary>
        public static void Frame()
        {
            InputSystem.InputSystem.F_Tick();
            Time.unscaledDeltaTime = Step;
            Time.deltaTime = Step * Time.timeScale;
            // Objects made by a Start get theirs before the first Update too.
            for (int round = 0; round < 8; round++)
            {
                var starting = Live().Where(m => !m._started).ToList();
                if (starting.Count == 0) break;
                foreach (var m in starting) if (!m._started && Alive(m)) { m._started = true; Send(m, "Start"); }
            }
            // Exactly one FixedUpdate and physics step per frame, where Unity runs as many fixed
            // steps as real time calls for, which may be none or several.
            if (Time.timeScale > 0)
            {
                foreach (var m in Live()) if (m._started && Alive(m)) Send(m, "FixedUpdate");
                Physics2D.F_Step(Time.deltaTime);
            }
            foreach (var m in Live()) if (m._started && Alive(m)) Send(m, "Update");
            foreach (var c in _coroutines.ToList()) StepCoroutine(c);
            _coroutines.RemoveAll(c => c._done || c._stopped);
            foreach (var a in _all.Where(g => !g._destroyed && g.activeInHierarchy).SelectMany(g => g._components.OfType<Animator>()).Where(a => a.enabled).ToList())
                a.F_Tick(Time.deltaTime);
            DG.Tweening.DOTween.F_Step(Time.deltaTime, Time.unscaledDeltaTime);
            foreach (var m in Live()) if (m._started && Alive(m)) Send(m, "LateUpdate");
            var due = _destroys.ToList();
            _destroys.Clear();
            foreach (var d in due) DestroyNow(d);
            _all.RemoveAll(g => g._destroyed);
        }

        static List<MonoBehaviour> Live() =>
            _all.Where(g => !g._destroyed && g.activeInHierarchy).SelectMany(g => g._components.OfType<MonoBehaviour>()).Where(m => m.enabled).ToList();
        static bool Alive(MonoBehaviour m) => !m._destroyed && m.enabled && m.gameObject.activeInHierarchy;

        /// <summary>Calls a message by name if the behaviour (or a base class) declares it, private ones included.</summary>
        public static void Send(MonoBehaviour m, string message, object arg = null)
        {
            var type = m.GetType();
            if (!_messages.TryGetValue((type, message), out var mi))
            {
                for (var t = type; t != null && mi == null; t = t.BaseType)
                    mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= 1);
                _messages[(type, message)] = mi;
            }
            if (mi == null) return;
            var ps = mi.GetParameters();
            if (ps.Length == 1 && (arg == null || !ps[0].ParameterType.IsInstanceOfType(arg))) return;
            try
            {
                var r = mi.Invoke(m, ps.Length == 0 ? null : new[] { arg });
                if (r is IEnumerator e && message == "Start") StartCoroutine(m, e, false);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                // As in the engine, an exception in a script message is logged and the frame goes on.
                Console.Error.WriteLine($"{m.GetType().Name}.{message}: {e.InnerException}");
            }
        }

        /// <summary>Runs a script callback; as in the engine, an exception is logged and the frame goes on.</summary>
        internal static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { Console.Error.WriteLine(e); }
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour m) || c._destroyed) return;
            if (!m._awoken) { m._awoken = true; Send(m, "Awake"); }
            if (m.enabled && m.gameObject.activeInHierarchy && !m._destroyed) Send(m, "OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go._components.ToList()) Wake(c);
            foreach (var ch in go.transform._children.ToList()) if (ch.gameObject._activeSelf) Activate(ch.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var c in go._components.OfType<MonoBehaviour>().ToList())
            {
                if (c.enabled && c._awoken) Send(c, "OnDisable");
                StopCoroutines(c, _ => true);
            }
            foreach (var ch in go.transform._children.ToList()) if (ch.gameObject._activeSelf) Deactivate(ch.gameObject);
        }

        internal static void ScheduleDestroy(Object obj) => _destroys.Add(obj);

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                void Kill(GameObject g)
                {
                    foreach (var c in g._components.OfType<MonoBehaviour>().ToList()) if (c._awoken) Send(c, "OnDestroy");
                    foreach (var c in g._components) c._destroyed = true;
                    g._destroyed = true;
                    foreach (var ch in g.transform._children.ToList()) Kill(ch.gameObject);
                }
                Kill(go);
                go.transform._parent?._children.Remove(go.transform);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour m && m._awoken)
                {
                    if (m.enabled && m.gameObject.activeInHierarchy) Send(m, "OnDisable");
                    StopCoroutines(m, _ => true);
                    Send(m, "OnDestroy");
                }
                c._destroyed = true;
                c.gameObject._components.Remove(c);
            }
            else obj._destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, bool invoke)
        {
            var c = new Coroutine { _owner = owner, _invoke = invoke };
            c._stack.Push(routine);
            // Unity logs an error for a coroutine started on an inactive object; here it silently
            // counts as finished.
            if (!owner.gameObject.activeInHierarchy) { c._done = true; return c; }
            Advance(c);
            if (!c._done) _coroutines.Add(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in _coroutines) if (c._owner == (object)owner && which(c)) c._stopped = true;
        }

        static void StepCoroutine(Coroutine c)
        {
            if (c._done || c._stopped) return;
            if (c._owner._destroyed || !c._owner.gameObject.activeInHierarchy) { c._stopped = true; return; }
            if (c._waitFor != null && !c._waitFor._done && !c._waitFor._stopped) return;
            c._waitFor = null;
            if (c._wait > 0)
            {
                c._wait -= c._realtime ? Time.unscaledDeltaTime : Time.deltaTime;
                if (c._wait > 1e-4f) return;
                c._wait = 0;
            }
            Advance(c);
        }

        static void Advance(Coroutine c)
        {
            while (!c._stopped)
            {
                if (c._stack.Count == 0) { c._done = true; return; }
                var top = c._stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Console.Error.WriteLine($"Coroutine of {c._owner.GetType().Name}: {e}"); c._done = true; return; }
                if (!more) { c._stack.Pop(); continue; }
                switch (top.Current)
                {
                    case WaitForSeconds w: c._wait = w._seconds; c._realtime = false; return;
                    case WaitForSecondsRealtime w: c._wait = w._seconds; c._realtime = true; return;
                    case Coroutine other: c._waitFor = other; return;
                    case IEnumerator e: c._stack.Push(e); continue;
                    // Any other yielded value, WaitForEndOfFrame and WaitForFixedUpdate included,
                    // resumes on the next frame, not at the end of the frame or after a fixed step
                    // as in Unity.
                    default: return;
                }
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float _seconds;
        public WaitForSeconds(float seconds) => _seconds = seconds;
    }
    public sealed class WaitForSecondsRealtime
    {
        internal readonly float _seconds;
        public WaitForSecondsRealtime(float time) => _seconds = time;
    }
}
