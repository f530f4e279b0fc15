// Stands in for the engine's input package (UnityEngine.InputSystem): InputAction with bindings by
// control path ("<Keyboard>/j", "<Keyboard>/anyKey", "<Gamepad>/buttonSouth", "<Gamepad>/dpad/up",
// "<Gamepad>/leftStick") and 2DVector composites, its started/canceled callbacks, and the polling calls.
using System;
using System.Collections.Generic;
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem
{
    public enum InputActionType { Value, Button }

    public class InputAction
    {
        const float PressPoint = 0.5f;
        readonly List<Func<Vector2>> _bindings = new List<Func<Vector2>>();
        bool _pressed, _wasPressed, _active; // _active: started, not yet canceled
        Vector2 _value;

        public string name { get; }
        public InputActionType type { get; }
        public bool enabled { get; private set; }
        public event Action<CallbackContext> started, canceled;

        public InputAction(string name, InputActionType type)
        {
            this.name = name;
            this.type = type;
        }

        public void Enable()
        {
            if (enabled) return;
            enabled = true;
            // A Value action reports the controls' state at its next update; a Button waits for a new press.
            _value = type == InputActionType.Button ? F_Read() : Vector2.zero;
            _pressed = _value.magnitude >= PressPoint;
            InputSystem._enabled.Add(this);
        }

        public bool WasPressedThisFrame() => enabled && _wasPressed;

        /// <summary>Vector2 only: the strongest binding's value.</summary>
        public TValue ReadValue<TValue>() where TValue : struct
        {
            if (typeof(TValue) != typeof(Vector2)) throw new InvalidOperationException($"Cannot read value of type {typeof(TValue).Name} from action '{name}'");
            return (TValue)(object)_value;
        }

        internal void F_AddBinding(string path)
        {
            var controls = F_Resolve(path);
            _bindings.Add(() => F_Strongest(controls));
        }

        /// <summary>2DVector: digital parts, a diagonal normalized as in the engine's default mode.</summary>
        internal void F_AddComposite(List<(string part, List<InputControl> controls)> parts)
        {
            float P(string n) { float m = 0; foreach (var p in parts) if (string.Equals(p.part, n, StringComparison.OrdinalIgnoreCase)) m = Mathf.Max(m, F_Strongest(p.controls).magnitude); return m; }
            _bindings.Add(() => { var v = new Vector2(P("Right") - P("Left"), P("Up") - P("Down")); return v.magnitude > 0 ? v.normalized : v; });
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
                }
            if (dev?.F_Find(path.Substring(close + 2)) is InputControl found) list.Add(found);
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

        internal void F_ClearFrame() { _wasPressed = false; }

        internal void F_Forget()
        {
            enabled = _active = _pressed = false;
            _value = Vector2.zero;
            F_ClearFrame();
        }

        /// <summary>Compares the controls with the last state and raises the callbacks. Button: started on
        /// press, canceled on release. Value: started on first actuation, canceled back at zero.</summary>
        internal void F_Evaluate()
        {
            var v = F_Read();
            bool pressed = v.magnitude >= PressPoint;
            bool changed = v != _value;
            _value = v;
            bool press = pressed && !_pressed, release = !pressed && _pressed;
            if (press) _wasPressed = true;
            _pressed = pressed;
            bool button = type == InputActionType.Button;
            if (!_active && (button ? press : changed && v.magnitude > 0)) F_Fire(true, started);
            else if (_active && (button ? release : changed && v.magnitude == 0)) F_Fire(false, canceled);
        }

        void F_Fire(bool start, Action<CallbackContext> handler)
        {
            _active = start;
            if (handler != null) EngineLoop.Guard(() => handler(default));
        }

        /// <summary>What a callback gets; the game's handlers read nothing from it.</summary>
        public struct CallbackContext { }
    }

    public static class InputActionSetupExtensions
    {
        public static void AddBinding(this InputAction action, string path) => action.F_AddBinding(path);

        /// <summary>composite: "2DVector".</summary>
        public static CompositeSyntax AddCompositeBinding(this InputAction action, string composite) => new CompositeSyntax(action);

        /// <summary>Each With adds a part ("Up", "Down", "Left", "Right") to the composite.</summary>
        public struct CompositeSyntax
        {
            readonly List<(string, List<InputControl>)> _parts;
            internal CompositeSyntax(InputAction action)
            {
                _parts = new List<(string, List<InputControl>)>();
                action.F_AddComposite(_parts);
            }
            public CompositeSyntax With(string name, string binding)
            {
                _parts.Add((name, InputAction.F_Resolve(binding)));
                return this;
            }
        }
    }
}
