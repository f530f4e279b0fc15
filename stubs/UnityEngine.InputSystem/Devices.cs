// Stands in for the engine's input package (UnityEngine.InputSystem): the devices Keyboard, Gamepad
// and Mouse, all present from the start. Press/Release/SetLeftStick are the driver the host uses in
// place of hardware: changes are queued and applied by InputSystem at the next frame.
using System;
using System.Collections.Generic;
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem
{
    public abstract class InputDevice : InputControl
    {
        readonly Dictionary<string, InputControl> _byName = new Dictionary<string, InputControl>(StringComparer.OrdinalIgnoreCase);
        readonly List<InputControl> _all = new List<InputControl>();
        public IReadOnlyList<InputControl> allControls => _all;
        internal override Vector2 F_Value => Vector2.zero;

        protected T F_Add<T>(string controlName, T c) where T : InputControl
        {
            _byName[controlName] = c;
            _all.Add(c);
            return c;
        }

        /// <summary>The control at a path below the device, e.g. "j", "buttonSouth", "dpad/up"; case ignored.</summary>
        internal InputControl F_Find(string controlPath) => _byName.TryGetValue(controlPath, out var c) ? c : null;
    }

    public enum Key
    {
        None, Space, Enter, Tab, Backquote, Quote, Semicolon, Comma, Period, Slash, Backslash, LeftBracket, RightBracket, Minus, Equals,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Digit1, Digit2, Digit3, Digit4, Digit5, Digit6, Digit7, Digit8, Digit9, Digit0,
        LeftShift, RightShift, LeftAlt, RightAlt, LeftCtrl, RightCtrl, Escape,
        LeftArrow, RightArrow, UpArrow, DownArrow, Backspace,
    }

    public class Keyboard : InputDevice
    {
        public static Keyboard current { get; } = new Keyboard();
        readonly KeyControl[] _keys = new KeyControl[Enum.GetValues(typeof(Key)).Length];
        public KeyControl this[Key key] => _keys[(int)key];
        public ButtonControl anyKey { get; }

        Keyboard()
        {
            foreach (Key k in Enum.GetValues(typeof(Key)))
                if (k != Key.None) _keys[(int)k] = F_Add(F_ControlName(k), new KeyControl { keyCode = k });
            anyKey = F_Add("anyKey", new ButtonControl());
        }

        /// <summary>The control name used in binding paths: "j", "1", "space", "leftShift", "upArrow".</summary>
        static string F_ControlName(Key k)
        {
            var s = k.ToString();
            if (s.StartsWith("Digit")) return s.Substring(5);
            return char.ToLowerInvariant(s[0]) + s.Substring(1);
        }

        /// <summary>Key from a typed name: a control name ("j", "1", "space", "escape", "leftShift"),
        /// an enum name ("Digit1", "UpArrow"), or "esc", "return", "up", "down", "left", "right", "shift",
        /// "ctrl", "alt". Case ignored.</summary>
        public static bool TryParseKey(string text, out Key key)
        {
            key = Key.None;
            if (string.IsNullOrEmpty(text)) return false;
            switch (text.ToLowerInvariant())
            {
                case "esc": key = Key.Escape; return true;
                case "return": key = Key.Enter; return true;
                case "up": key = Key.UpArrow; return true;
                case "down": key = Key.DownArrow; return true;
                case "left": key = Key.LeftArrow; return true;
                case "right": key = Key.RightArrow; return true;
                case "shift": key = Key.LeftShift; return true;
                case "ctrl": key = Key.LeftCtrl; return true;
                case "alt": key = Key.LeftAlt; return true;
            }
            if (current.F_Find(text) is KeyControl c) { key = c.keyCode; return true; }
            return Enum.TryParse(text, true, out key) && key != Key.None && Enum.IsDefined(typeof(Key), key);
        }

        public void Press(Key key) => InputSystem.F_Queue(() => F_SetKey(key, 1));
        public void Release(Key key) => InputSystem.F_Queue(() => F_SetKey(key, 0));

        void F_SetKey(Key key, float v)
        {
            this[key].F_Set(v);
            anyKey.F_Set(Array.Exists(_keys, c => c != null && c.isPressed) ? 1 : 0);
        }
    }

    public enum GamepadButton
    {
        DpadUp, DpadDown, DpadLeft, DpadRight, North, East, South, West,
        LeftShoulder, RightShoulder, Start, Select, LeftTrigger, RightTrigger,
        // The face buttons by their letters: the host's typed names "pad.A", "pad.X" parse to these.
        A = South, B = East, X = West, Y = North,
    }

    public class Gamepad : InputDevice
    {
        public static Gamepad current { get; } = new Gamepad();
        readonly Dictionary<GamepadButton, ButtonControl> _buttons = new Dictionary<GamepadButton, ButtonControl>();

        public StickControl leftStick { get; }

        Gamepad()
        {
            void B(GamepadButton b, string n) => _buttons[b] = F_Add(n, new ButtonControl());
            B(GamepadButton.South, "buttonSouth"); B(GamepadButton.North, "buttonNorth");
            B(GamepadButton.East, "buttonEast"); B(GamepadButton.West, "buttonWest");
            B(GamepadButton.LeftShoulder, "leftShoulder"); B(GamepadButton.RightShoulder, "rightShoulder");
            B(GamepadButton.LeftTrigger, "leftTrigger"); B(GamepadButton.RightTrigger, "rightTrigger");
            B(GamepadButton.Start, "start"); B(GamepadButton.Select, "select");
            B(GamepadButton.DpadUp, "dpad/up"); B(GamepadButton.DpadDown, "dpad/down");
            B(GamepadButton.DpadLeft, "dpad/left"); B(GamepadButton.DpadRight, "dpad/right");
            leftStick = F_Add("leftStick", new StickControl());
        }

        public void Press(GamepadButton button) => InputSystem.F_Queue(() => _buttons[button].F_Set(1));
        public void Release(GamepadButton button) => InputSystem.F_Queue(() => _buttons[button].F_Set(0));
        /// <summary>Stick position, each axis -1..1; its length is capped at 1.</summary>
        public void SetLeftStick(Vector2 value) => InputSystem.F_Queue(() => leftStick.F_Set(value.magnitude > 1 ? value.normalized : value));
    }

    public class Mouse : InputDevice
    {
        public static Mouse current { get; } = new Mouse();
        /// <summary>Pressed by the host's click on no object; its clicks on objects go through EventSystem.Click.</summary>
        public ButtonControl leftButton { get; }
        public void Press() => InputSystem.F_Queue(() => leftButton.F_Set(1));
        public void Release() => InputSystem.F_Queue(() => leftButton.F_Set(0));

        Mouse() { leftButton = F_Add("leftButton", new ButtonControl()); }
    }
}
