// Stands in for the engine's input package (UnityEngine.InputSystem): the update that the frame loop
// runs once per frame before Update, applying the queued device changes and raising the actions.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public static class InputSystem
    {
        static readonly List<Action> _queue = new List<Action>();
        internal static readonly List<InputAction> _enabled = new List<InputAction>();
        static InputDevice[] F_Devices => new InputDevice[] { Keyboard.current, Gamepad.current, Mouse.current };

        internal static void F_Queue(Action change) { lock (_queue) _queue.Add(change); }

        /// <summary>Clears last frame's pressed/released flags, applies the queued changes in order and
        /// after each one raises the enabled actions' callbacks (so a press and release queued for the
        /// same frame both count).</summary>
        internal static void F_Tick()
        {
            foreach (var d in F_Devices) foreach (var c in d.allControls) c.F_ClearFrame();
            foreach (var a in _enabled) a.F_ClearFrame();
            Action[] changes;
            lock (_queue) { changes = _queue.ToArray(); _queue.Clear(); }
            foreach (var change in changes) { change(); F_Evaluate(); }
            F_Evaluate();
        }

        static void F_Evaluate() { foreach (var a in _enabled.ToArray()) if (a.enabled) a.F_Evaluate(); }

        /// <summary>Scene reset: releases everything without callbacks, forgets the enabled actions and
        /// the UI pointer state.</summary>
        internal static void F_Reset()
        {
            lock (_queue) _queue.Clear();
            foreach (var d in F_Devices) foreach (var c in d.allControls) c.F_Zero();
            foreach (var a in _enabled) a.F_Forget();
            _enabled.Clear();
            UnityEngine.EventSystems.EventSystem.F_Reset();
        }
    }
}

namespace UnityEngine.InputSystem.LowLevel
{
    // Named by a using line in the game's code; nothing in it is used.
    internal static class F_Namespace { }
}
