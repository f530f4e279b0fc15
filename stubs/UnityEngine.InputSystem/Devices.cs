// Stands in for the engine's input package (UnityEngine.InputSystem): the devices Keyboard, Gamepad
// and Mouse, all present from the start. Press/Release/SetLeftStick are the driver the host and tests
// use in place of hardware: changes are queued and applied by InputSystem at the next frame.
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

        protected InputDevice(string deviceName) { name = deviceName; device = this; }

        protected T F_Add<T>(string controlName, T c) where T : InputControl
        {
            c.name = controlName;
            c.device = this;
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
        public AnyKeyControl anyKey { get; }

        Keyboard() : base("Keyboard")
        {
            foreach (Key k in Enum.GetValues(typeof(Key)))
                if (k != Key.None) _keys[(int)k] = F_Add(F_ControlName(k), new KeyControl { keyCode = k });
            anyKey = F_Add("anyKey", new AnyKeyControl());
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
        DpadUp = 0, DpadDown = 1, DpadLeft = 2, DpadRight = 3, North = 4, East = 5, South = 6, West = 7,
        LeftStick = 8, RightStick = 9, LeftShoulder = 10, RightShoulder = 11, Start = 12, Select = 13,
        LeftTrigger = 32, RightTrigger = 33,
        X = West, Y = North, A = South, B = East, Cross = South, Square = West, Triangle = North, Circle = East,
    }

    public class Gamepad : InputDevice
    {
        public static Gamepad current { get; } = new Gamepad();
        readonly Dictionary<GamepadButton, ButtonControl> _buttons = new Dictionary<GamepadButton, ButtonControl>();

        public ButtonControl buttonSouth => this[GamepadButton.South];
        public ButtonControl buttonNorth => this[GamepadButton.North];
        public ButtonControl buttonEast => this[GamepadButton.East];
        public ButtonControl buttonWest => this[GamepadButton.West];
        public ButtonControl leftShoulder => this[GamepadButton.LeftShoulder];
        public ButtonControl rightShoulder => this[GamepadButton.RightShoulder];
        public ButtonControl leftTrigger => this[GamepadButton.LeftTrigger];
        public ButtonControl rightTrigger => this[GamepadButton.RightTrigger];
        public ButtonControl startButton => this[GamepadButton.Start];
        public ButtonControl selectButton => this[GamepadButton.Select];
        public ButtonControl leftStickButton => this[GamepadButton.LeftStick];
        public ButtonControl rightStickButton => this[GamepadButton.RightStick];
        public DpadControl dpad { get; }
        public StickControl leftStick { get; }
        public StickControl rightStick { get; }
        public ButtonControl this[GamepadButton button] => _buttons[button];

        Gamepad() : base("Gamepad")
        {
            void B(GamepadButton b, string n) => _buttons[b] = F_Add(n, new ButtonControl());
            B(GamepadButton.South, "buttonSouth"); B(GamepadButton.North, "buttonNorth");
            B(GamepadButton.East, "buttonEast"); B(GamepadButton.West, "buttonWest");
            B(GamepadButton.LeftShoulder, "leftShoulder"); B(GamepadButton.RightShoulder, "rightShoulder");
            B(GamepadButton.LeftTrigger, "leftTrigger"); B(GamepadButton.RightTrigger, "rightTrigger");
            B(GamepadButton.Start, "start"); B(GamepadButton.Select, "select");
            B(GamepadButton.LeftStick, "leftStickPress"); B(GamepadButton.RightStick, "rightStickPress");
            B(GamepadButton.DpadUp, "dpad/up"); B(GamepadButton.DpadDown, "dpad/down");
            B(GamepadButton.DpadLeft, "dpad/left"); B(GamepadButton.DpadRight, "dpad/right");
            dpad = F_Add("dpad", new DpadControl { up = _buttons[GamepadButton.DpadUp], down = _buttons[GamepadButton.DpadDown],
                left = _buttons[GamepadButton.DpadLeft], right = _buttons[GamepadButton.DpadRight] });
            leftStick = F_Add("leftStick", new StickControl());
            rightStick = F_Add("rightStick", new StickControl());
        }

        public void Press(GamepadButton button) => InputSystem.F_Queue(() => this[button].F_Set(1));
        public void Release(GamepadButton button) => InputSystem.F_Queue(() => this[button].F_Set(0));
        /// <summary>Stick position, each axis -1..1; its length is capped at 1.</summary>
        public void SetLeftStick(Vector2 value) => InputSystem.F_Queue(() => leftStick.F_Set(F_Cap(value)));
        public void SetRightStick(Vector2 value) => InputSystem.F_Queue(() => rightStick.F_Set(F_Cap(value)));
        static Vector2 F_Cap(Vector2 v) => v.magnitude > 1 ? v.normalized : v;
    }

    public class Mouse : InputDevice
    {
        public static Mouse current { get; } = new Mouse();
        public ButtonControl leftButton { get; }
        public ButtonControl rightButton { get; }

        Mouse() : base("Mouse")
        {
            leftButton = F_Add("leftButton", new ButtonControl());
            rightButton = F_Add("rightButton", new ButtonControl());
        }

        /// <summary>Left button down / up where no UI object is (UI clicks go through EventSystem.Click).</summary>
        public void Press() => InputSystem.F_Queue(() => leftButton.F_Set(1));
        public void Release() => InputSystem.F_Queue(() => leftButton.F_Set(0));
    }
}
