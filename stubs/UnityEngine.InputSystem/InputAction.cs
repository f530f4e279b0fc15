// Stands in for the engine's input package (UnityEngine.InputSystem): InputAction with bindings by
// control path ("<Keyboard>/j", "<Keyboard>/anyKey", "<Gamepad>/buttonSouth", "<Gamepad>/dpad/up",
// "<Gamepad>/leftStick", "<Gamepad>/<Button>", "<Mouse>/leftButton") and 2DVector / 1DAxis composites,
// its started/performed/canceled callbacks, and the polling calls.
using System;
using System.Collections.Generic;
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem
{
    public enum InputActionType { Value, Button, PassThrough }
    public enum InputActionPhase { Disabled, Waiting, Started, Performed, Canceled }

    public class InputAction
    {
        const float PressPoint = 0.5f;
        readonly List<Func<Vector2>> _bindings = new List<Func<Vector2>>();
        bool _isVector, _pressed, _wasPressed, _wasReleased, _wasPerformed;
        Vector2 _value;

        public string name { get; }
        public InputActionType type { get; }
        public bool enabled { get; private set; }
        public InputActionPhase phase { get; private set; } = InputActionPhase.Disabled;
        public event Action<CallbackContext> started, performed, canceled;

        public InputAction(string name = null, InputActionType type = default, string binding = null,
            string interactions = null, string processors = null, string expectedControlType = null)
        {
            this.name = name;
            this.type = type;
            if (binding != null) F_AddBinding(binding);
        }

        public void Enable()
        {
            if (enabled) return;
            enabled = true;
            phase = InputActionPhase.Waiting;
            // A Value action reports the controls' state at its next update; a Button waits for a new press.
            _value = type == InputActionType.Button ? F_Read() : Vector2.zero;
            _pressed = _value.magnitude >= PressPoint;
            InputSystem._enabled.Add(this);
        }

        public void Disable()
        {
            if (!enabled) return;
            if (phase == InputActionPhase.Started || phase == InputActionPhase.Performed)
            {
                _value = Vector2.zero;
                F_Fire(InputActionPhase.Canceled, canceled);
            }
            F_Forget();
            InputSystem._enabled.Remove(this);
        }

        public bool IsPressed() => enabled && _pressed;
        public bool WasPressedThisFrame() => enabled && _wasPressed;
        public bool WasReleasedThisFrame() => enabled && _wasReleased;
        public bool WasPerformedThisFrame() => enabled && _wasPerformed;
        public bool triggered => WasPerformedThisFrame();

        /// <summary>float (a button's value, or a vector's length), Vector2, or bool (pressed).</summary>
        public TValue ReadValue<TValue>() where TValue : struct
        {
            object v;
            if (typeof(TValue) == typeof(Vector2)) v = _value;
            else if (typeof(TValue) == typeof(float)) v = _isVector ? _value.magnitude : _value.x;
            else if (typeof(TValue) == typeof(bool)) v = _pressed;
            else throw new InvalidOperationException($"Cannot read value of type {typeof(TValue).Name} from action '{name}'");
            return (TValue)v;
        }

        internal void F_AddBinding(string path)
        {
            var controls = F_Resolve(path);
            foreach (var c in controls) if (c is Vector2Control) _isVector = true;
            _bindings.Add(() => F_Strongest(controls));
        }

        internal void F_AddComposite(string composite, List<(string part, List<InputControl> controls)> parts)
        {
            float P(string n) { float m = 0; foreach (var p in parts) if (string.Equals(p.part, n, StringComparison.OrdinalIgnoreCase)) m = Mathf.Max(m, F_Strongest(p.controls).magnitude); return m; }
            if (string.Equals(composite, "1DAxis", StringComparison.OrdinalIgnoreCase))
                _bindings.Add(() => new Vector2(P("Positive") - P("Negative"), 0));
            else
            {
                // 2DVector (also "Dpad"): digital parts, a diagonal normalized as in the engine's default mode.
                _isVector = true;
                _bindings.Add(() => { var v = new Vector2(P("Right") - P("Left"), P("Up") - P("Down")); return v.magnitude > 0 ? v.normalized : v; });
            }
        }

        /// <summary>Controls at a binding path; an unknown path binds nothing (reported once).</summary>
        internal static List<InputControl> F_Resolve(string path)
        {
            var list = new List<InputControl>();
            int close = path.IndexOf('>');
            InputDevice dev = null;
            if (path.StartsWith("<") && close > 0 && close + 1 < path.Length)
                switch (path.Substring(1, close - 1).ToLowerInvariant())
                {
                    case "keyboard": dev = Keyboard.current; break;
                    case "gamepad": dev = Gamepad.current; break;
                    case "mouse": dev = Mouse.current; break;
                }
            string rest = dev == null ? null : path.Substring(close + 2);
            if (rest == "<Button>") { foreach (var c in dev.allControls) if (c is ButtonControl) list.Add(c); }
            else if (dev?.F_Find(rest) is InputControl found) list.Add(found);
            if (list.Count == 0) Debug.LogError($"InputAction: no control at binding path '{path}'");
            return list;
        }

        static Vector2 F_Strongest(List<InputControl> controls)
        {
            Vector2 best = Vector2.zero;
            foreach (var c in controls) { var v = c.F_Value; if (v.magnitude > best.magnitude) best = v; }
            return best;
        }

        Vector2 F_Read()
        {
            Vector2 best = Vector2.zero;
            foreach (var b in _bindings) { var v = b(); if (v.magnitude > best.magnitude) best = v; }
            return best;
        }

        internal void F_ClearFrame() { _wasPressed = _wasReleased = _wasPerformed = false; }

        internal void F_Forget()
        {
            enabled = false;
            phase = InputActionPhase.Disabled;
            _value = Vector2.zero;
            _pressed = false;
            F_ClearFrame();
        }

        /// <summary>Compares the controls with the last state and raises the callbacks. Button: started and
        /// performed on press, canceled on release. Value: started on first actuation, performed on each
        /// change, canceled back at zero. PassThrough: performed on each change.</summary>
        internal void F_Evaluate()
        {
            var v = F_Read();
            bool pressed = v.magnitude >= PressPoint;
            bool changed = v != _value;
            _value = v;
            if (pressed && !_pressed) _wasPressed = true;
            if (!pressed && _pressed) _wasReleased = true;
            bool press = pressed && !_pressed, release = !pressed && _pressed;
            _pressed = pressed;
            bool active = phase == InputActionPhase.Started || phase == InputActionPhase.Performed;
            switch (type)
            {
                case InputActionType.Button:
                    if (press) { F_Fire(InputActionPhase.Started, started); F_Fire(InputActionPhase.Performed, performed); }
                    else if (release && active) F_Fire(InputActionPhase.Canceled, canceled);
                    break;
                case InputActionType.PassThrough:
                    if (changed) F_Fire(InputActionPhase.Performed, performed);
                    break;
                default:
                    if (!changed) break;
                    if (v.magnitude > 0)
                    {
                        if (!active) F_Fire(InputActionPhase.Started, started);
                        F_Fire(InputActionPhase.Performed, performed);
                    }
                    else if (active) F_Fire(InputActionPhase.Canceled, canceled);
                    break;
            }
        }

        void F_Fire(InputActionPhase p, Action<CallbackContext> handler)
        {
            phase = p;
            if (p == InputActionPhase.Performed) _wasPerformed = true;
            if (handler != null) EngineLoop.Guard(() => handler(new CallbackContext(this, p)));
            if (p == InputActionPhase.Canceled && enabled) phase = InputActionPhase.Waiting;
        }

        public struct CallbackContext
        {
            internal CallbackContext(InputAction action, InputActionPhase phase) { this.action = action; this.phase = phase; }
            public InputAction action { get; }
            public InputActionPhase phase { get; }
            public bool started => phase == InputActionPhase.Started;
            public bool performed => phase == InputActionPhase.Performed;
            public bool canceled => phase == InputActionPhase.Canceled;
            public TValue ReadValue<TValue>() where TValue : struct => action.ReadValue<TValue>();
            public bool ReadValueAsButton() => action._pressed;
        }
    }

    public static class InputActionSetupExtensions
    {
        public static BindingSyntax AddBinding(this InputAction action, string path, string interactions = null, string processors = null, string groups = null)
        {
            action.F_AddBinding(path);
            return new BindingSyntax(action);
        }

        public static CompositeSyntax AddCompositeBinding(this InputAction action, string composite, string interactions = null, string processors = null) =>
            new CompositeSyntax(action, composite);

        public struct BindingSyntax
        {
            internal BindingSyntax(InputAction action) { this.action = action; }
            public InputAction action { get; }
        }

        /// <summary>Each With adds a part ("Up", "Down", "Left", "Right"; "Negative", "Positive") to the composite.</summary>
        public struct CompositeSyntax
        {
            readonly List<(string, List<InputControl>)> _parts;
            internal CompositeSyntax(InputAction action, string composite)
            {
                _parts = new List<(string, List<InputControl>)>();
                action.F_AddComposite(composite, _parts);
            }
            public CompositeSyntax With(string name, string binding, string groups = null, string processors = null)
            {
                _parts.Add((name, InputAction.F_Resolve(binding)));
                return this;
            }
        }
    }
}
