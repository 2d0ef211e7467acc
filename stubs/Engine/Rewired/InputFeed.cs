// Stand-in for the hardware behind Rewired and UnityEngine.Input (no vendor code): the host's feed of
// actions, buttons, axes, keys and mouse, applied at the start of each frame and attributed to a device.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    /// <summary>
    /// Input is queued by the host as base values (Hold, Release, SetAxis), one-frame pulses
    /// (Press, PressButton) and mouse nudges, each tied to the device chosen by Device. Apply folds
    /// these into each entry's value at the start of a frame. The down and up flags mark a change
    /// from zero to non-zero or back, and they last until ClearFlags runs at the end of the frame.
    /// Any non-zero value stamps its device's last-active time. Example: Press on an idle action
    /// gives value 1 and down for one frame, then the base value again.
    /// </summary>
    public static class InputFeed
    {
        internal sealed class Entry
        {
            public float baseValue, nudge, value, previous;
            public Controller baseDevice, nudgeDevice;
            public readonly Queue<(float value, Controller device)> pulses = new Queue<(float, Controller)>();
            public bool down, up;
        }

        internal static readonly Dictionary<string, Entry> Actions = new Dictionary<string, Entry>();
        internal static readonly Dictionary<string, Entry> Buttons = new Dictionary<string, Entry>();
        internal static readonly Dictionary<string, Entry> Axes = new Dictionary<string, Entry>();
        internal static readonly Dictionary<string, Entry> Keys = new Dictionary<string, Entry>();
        internal static readonly Mouse MouseDevice = new Mouse();
        internal static readonly Keyboard KeyboardDevice = new Keyboard();
        internal static readonly List<Joystick> JoystickDevices = new List<Joystick>();
        internal static Vector3 mousePosition;
        static Vector3? pendingMousePosition;
        static Controller device;

        static InputFeed()
        {
            EngineHost.FrameStarted += Apply;
            EngineHost.FrameEnded += ClearFlags;
            EngineHost.ResetAll += Reset;
            Reset();
        }

        public static void Device(string kind)
        {
            switch (kind)
            {
                case "keyboard": device = KeyboardDevice; break;
                case "mouse": device = MouseDevice; break;
                case "joystick":
                    if (JoystickDevices.Count == 0) JoystickDevices.Add(new Joystick());
                    device = JoystickDevices[0];
                    break;
                default: throw new ArgumentException("unknown device: " + kind);
            }
        }

        public static void Press(string action) => Pulse(Actions, action, device);
        public static void Hold(string action) => SetBase(Actions, action, 1f, device);
        public static void Release(string action) => SetBase(Actions, action, 0f, device);
        public static void SetAxis(string action, float value) => SetBase(Actions, action, value, device);
        public static void PressButton(string name) => Pulse(Buttons, name, device);
        public static void SetInputAxis(string name, float value) => SetBase(Axes, name, value, device);
        public static void HoldKey(KeyCode key) => SetBase(Keys, key.ToString(), 1f, KeyboardDevice);

        public static void MoveMouse(float dx, float dy)
        {
            Nudge(Axes, "Mouse X", dx);
            Nudge(Axes, "Mouse Y", dy);
        }

        static Entry Get(Dictionary<string, Entry> table, string name)
        {
            if (!table.TryGetValue(name, out Entry e)) table[name] = e = new Entry();
            return e;
        }

        static void SetBase(Dictionary<string, Entry> table, string name, float value, Controller from)
        {
            Entry e = Get(table, name);
            e.baseValue = value;
            e.baseDevice = from;
        }

        // Down for one frame, up the next; a press while it is already down gets a release frame first.
        static void Pulse(Dictionary<string, Entry> table, string name, Controller from)
        {
            Entry e = Get(table, name);
            if (e.pulses.Count > 0 || e.value != 0f) e.pulses.Enqueue((0f, from));
            e.pulses.Enqueue((1f, from));
        }

        static void Nudge(Dictionary<string, Entry> table, string name, float delta)
        {
            Entry e = Get(table, name);
            e.nudge += delta;
            e.nudgeDevice = MouseDevice;
        }

        internal static Entry Read(Dictionary<string, Entry> table, string name)
        {
            table.TryGetValue(name, out Entry e);
            return e;
        }

        static void Apply()
        {
            float now = Time.unscaledTime;
            foreach (var table in new[] { Actions, Buttons, Axes, Keys })
            {
                foreach (Entry e in table.Values)
                {
                    e.previous = e.value;
                    Controller from = e.baseDevice;
                    e.value = e.baseValue;
                    if (e.pulses.Count > 0) (e.value, from) = e.pulses.Dequeue();
                    if (e.value != 0f && from != null) from.lastActive = now;
                    if (e.nudge != 0f)
                    {
                        e.value += e.nudge;
                        e.nudgeDevice.lastActive = now;
                        e.nudge = 0f;
                    }
                    e.down = e.previous == 0f && e.value != 0f;
                    e.up = e.previous != 0f && e.value == 0f;
                }
            }
            if (pendingMousePosition.HasValue)
            {
                if (pendingMousePosition.Value != mousePosition) MouseDevice.lastActive = now;
                mousePosition = pendingMousePosition.Value;
                pendingMousePosition = null;
            }
        }

        static void ClearFlags()
        {
            foreach (var table in new[] { Actions, Buttons, Axes, Keys })
                foreach (Entry e in table.Values) e.down = e.up = false;
        }

        static void Reset()
        {
            Actions.Clear(); Buttons.Clear(); Axes.Clear(); Keys.Clear();
            JoystickDevices.Clear();
            MouseDevice.lastActive = KeyboardDevice.lastActive = 0f;
            mousePosition = Vector3.zero;
            pendingMousePosition = null;
            device = KeyboardDevice;
        }
    }
}
