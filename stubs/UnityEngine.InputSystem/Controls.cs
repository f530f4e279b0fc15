// Stands in for the engine's input package (UnityEngine.InputSystem): controls, the parts of a device
// (buttons, keys, sticks) with their value and pressed-this-frame state.
namespace UnityEngine.InputSystem
{
    public abstract class InputControl
    {
        /// <summary>The value as a vector: a button's value is x.</summary>
        internal abstract Vector2 F_Value { get; }
        internal virtual void F_ClearFrame() { }
        internal virtual void F_Zero() { }
    }
}

namespace UnityEngine.InputSystem.Controls
{
    public class ButtonControl : InputControl
    {
        const float PressPoint = 0.5f;
        float _v;
        bool _down;
        public bool isPressed => _v >= PressPoint;
        public bool wasPressedThisFrame => _down;
        internal override Vector2 F_Value => new Vector2(_v, 0);

        internal void F_Set(float v)
        {
            bool was = isPressed;
            _v = v;
            if (!was && isPressed) _down = true;
        }
        internal override void F_ClearFrame() { _down = false; }
        internal override void F_Zero() { _v = 0; _down = false; }
    }

    public class KeyControl : ButtonControl
    {
        public Key keyCode { get; internal set; }
    }

    public class StickControl : InputControl
    {
        Vector2 _v;
        internal override Vector2 F_Value => _v;
        internal void F_Set(Vector2 v) => _v = v;
        internal override void F_Zero() => _v = Vector2.zero;
    }
}
