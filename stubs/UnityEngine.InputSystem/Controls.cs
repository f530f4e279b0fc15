// Stands in for the engine's input package (UnityEngine.InputSystem): controls, the parts of a device
// (buttons, keys, sticks, d-pad) with their value and pressed/released-this-frame state.
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem
{
    public abstract class InputControl
    {
        public string name { get; internal set; }
        public InputDevice device { get; internal set; }
        public string path => device == null || device == this ? "/" + name : device.path + "/" + name;
        /// <summary>The value as a vector: a button's value is x.</summary>
        internal abstract Vector2 F_Value { get; }
        public float EvaluateMagnitude() => F_Value.magnitude;
        internal virtual void F_ClearFrame() { }
        internal virtual void F_Zero() { }
    }
}

namespace UnityEngine.InputSystem.Controls
{
    public class ButtonControl : InputControl
    {
        public float pressPoint = 0.5f;
        float _v;
        bool _down, _up;
        public bool isPressed => _v >= pressPoint;
        public bool wasPressedThisFrame => _down;
        public bool wasReleasedThisFrame => _up;
        public float ReadValue() => _v;
        internal override Vector2 F_Value => new Vector2(_v, 0);

        internal void F_Set(float v)
        {
            bool was = isPressed;
            _v = v;
            if (!was && isPressed) _down = true;
            else if (was && !isPressed) _up = true;
        }
        internal override void F_ClearFrame() { _down = _up = false; }
        internal override void F_Zero() { _v = 0; _down = _up = false; }
    }

    public class KeyControl : ButtonControl
    {
        public Key keyCode { get; internal set; }
    }

    /// <summary>Pressed while any key is.</summary>
    public class AnyKeyControl : ButtonControl { }

    public class Vector2Control : InputControl
    {
        Vector2 _v;
        public Vector2 ReadValue() => F_Value;
        internal override Vector2 F_Value => _v;
        internal void F_Set(Vector2 v) => _v = v;
        internal override void F_Zero() => _v = Vector2.zero;
    }

    public class StickControl : Vector2Control { }

    /// <summary>Four buttons read together as a vector.</summary>
    public class DpadControl : Vector2Control
    {
        public ButtonControl up { get; internal set; }
        public ButtonControl down { get; internal set; }
        public ButtonControl left { get; internal set; }
        public ButtonControl right { get; internal set; }
        internal override Vector2 F_Value =>
            new Vector2(right.ReadValue() - left.ReadValue(), up.ReadValue() - down.ReadValue());
    }
}
