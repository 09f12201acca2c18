// Stand-in for Unity's Input, KeyCode and Event: key, button, axis and mouse states are set by the host between frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Percent = 37, Ampersand = 38, Quote = 39,
        LeftParen = 40, RightParen = 41, Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
        LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        LeftCurlyBracket = 123, Pipe = 124, RightCurlyBracket = 125, Tilde = 126, Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269, KeypadPlus = 270,
        KeypadEnter = 271, KeypadEquals = 272,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        Numlock = 300, CapsLock = 301, ScrollLock = 302,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        RightCommand = 309, LeftCommand = 310, LeftWindows = 311, RightWindows = 312, AltGr = 313,
        Help = 315, Print = 316, SysReq = 317, Break = 318, Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
        JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
        JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
        JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13, JoystickButton14,
        JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19,
    }

    public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8, Used = 12 }

    /// <summary>A GUI event; OnGUI sees one per key press/release of the frame through Event.current.</summary>
    public class Event
    {
        static Event() { Engine.OnReset += ResetState; }

        public EventType type;
        public KeyCode keyCode;
        public char character;
        public bool shift;
        public bool control;
        public bool alt;

        public bool isKey => type == EventType.KeyDown || type == EventType.KeyUp;
        public bool isMouse => type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseMove || type == EventType.MouseDrag;
        public void Use() { type = EventType.Used; }

        /// <summary>The event OnGUI is handling (set by the engine's frame).</summary>
        public static Event current { get; internal set; }

        static readonly List<Event> queued = new List<Event>();

        internal static void Queue(Event e) { queued.Add(e); }

        /// <summary>The key events since the last call (for this frame's OnGUI calls); the list is emptied.</summary>
        internal static List<Event> TakeFrameEvents()
        {
            var list = new List<Event>(queued);
            queued.Clear();
            return list;
        }

        internal static void ResetState() { queued.Clear(); current = null; }

        public override string ToString() => "Event:" + type + " Character:" + (int)character + " Modifiers:" + (shift ? "Shift" : "") + (control ? "Control" : "") + (alt ? "Alt" : "") + " KeyCode:" + keyCode;
    }

    public static class Input
    {
        static Input() { Engine.OnReset += ResetState; }

        /// <summary>Held / went-down-this-frame / went-up-this-frame states of one kind of input, with taps released at the next frame end.</summary>
        sealed class States<T>
        {
            public readonly HashSet<T> held = new HashSet<T>(), down = new HashSet<T>(), up = new HashSet<T>(), tapped = new HashSet<T>();
            public Action<T, bool> changed;

            public void Set(T k, bool pressed)
            {
                if (pressed) { if (held.Add(k)) { down.Add(k); changed?.Invoke(k, true); } }
                else { tapped.Remove(k); if (held.Remove(k)) { up.Add(k); changed?.Invoke(k, false); } }
            }
            public void Tap(T k) { Set(k, true); tapped.Add(k); }
            public void EndFrame()
            {
                down.Clear(); up.Clear();
                var release = new List<T>(tapped);
                tapped.Clear();
                foreach (var k in release) Set(k, false);
            }
            public void Clear() { held.Clear(); down.Clear(); up.Clear(); tapped.Clear(); }
        }

        static readonly States<KeyCode> keys = new States<KeyCode> { changed = KeyEvent };
        static readonly States<string> buttons = new States<string>();
        /// <summary>
        /// Mouse buttons are kept apart from keys, so SetMouseButton(0, true) leaves
        /// GetKey(KeyCode.Mouse0) false and SetKey(KeyCode.Mouse0, true) leaves GetMouseButton(0)
        /// false, whereas in Unity both report the same physical button.
        /// </summary>
        static readonly States<int> mouse = new States<int>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>
        /// Only key presses and releases are queued, and each event keeps character at '\0',
        /// whereas Unity's KeyDown events for typed text carry the typed character.
        /// </summary>
        static void KeyEvent(KeyCode k, bool pressed) => Event.Queue(new Event
        {
            type = pressed ? EventType.KeyDown : EventType.KeyUp,
            keyCode = k,
            shift = GetKey(KeyCode.LeftShift) || GetKey(KeyCode.RightShift),
            control = GetKey(KeyCode.LeftControl) || GetKey(KeyCode.RightControl),
            alt = GetKey(KeyCode.LeftAlt) || GetKey(KeyCode.RightAlt),
        });

        // ---- host / test side ----

        /// <summary>Presses (down = true) or releases a key; the change shows in GetKeyDown/GetKeyUp during the next frame and queues a KeyDown/KeyUp Event.</summary>
        public static void SetKey(KeyCode key, bool down) => keys.Set(key, down);
        /// <summary>Presses a key for one frame: down (GetKeyDown, GetKey) in the next frame, released at its end (GetKeyUp in the frame after).</summary>
        public static void TapKey(KeyCode key) => keys.Tap(key);
        /// <summary>Same as SetKey, for a button of the Input Manager by name ("X", "Mouse_L", "Start"...).</summary>
        public static void SetButton(string buttonName, bool down) => buttons.Set(buttonName, down);
        public static void TapButton(string buttonName) => buttons.Tap(buttonName);
        /// <summary>Sets an axis ("Horizontal", "Vertical", "LT"...); GetAxis and GetAxisRaw return it until changed.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        /// <summary>Mouse button 0 = left, 1 = right, 2 = middle.</summary>
        public static void SetMouseButton(int button, bool down) => mouse.Set(button, down);
        public static void TapMouseButton(int button) => mouse.Tap(button);
        /// <summary>What GetJoystickNames returns; empty unless the host sets it.</summary>
        public static string[] JoystickNames { get; set; } = new string[0];
        /// <summary>
        /// Unity's mousePosition is read-only; the public setter here lets the host place the
        /// mouse.
        /// </summary>
        public static Vector3 mousePosition { get; set; }

        /// <summary>Called by the engine at each frame end: clears the one-frame states, then releases tapped inputs.</summary>
        internal static void EndFrame() { keys.EndFrame(); buttons.EndFrame(); mouse.EndFrame(); }

        /// <summary>Called by Engine.Reset: nothing held, no axes, no joysticks, mouse at (0,0).</summary>
        internal static void ResetState()
        {
            keys.Clear(); buttons.Clear(); mouse.Clear(); axes.Clear();
            JoystickNames = new string[0];
            mousePosition = Vector3.zero;
            Event.ResetState();
        }

        // ---- script side ----

        public static bool GetKey(KeyCode key) => keys.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keys.down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => keys.up.Contains(key);
        public static bool GetKey(string name) => keys.held.Contains(KeyByName(name));
        public static bool GetKeyDown(string name) => keys.down.Contains(KeyByName(name));
        public static bool GetKeyUp(string name) => keys.up.Contains(KeyByName(name));

        /// <summary>
        /// GetButton, GetButtonDown and GetButtonUp give false for a name the host never set,
        /// whereas Unity throws an ArgumentException for a button not defined in the Input Manager.
        /// </summary>
        public static bool GetButton(string buttonName) => buttons.held.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => buttons.down.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => buttons.up.Contains(buttonName);

        /// <summary>
        /// The value comes back exactly as set, with no smoothing, sensitivity, gravity or dead
        /// zone, so GetAxis and GetAxisRaw always match; an unknown name gives 0. Unity smooths
        /// GetAxis, and it throws an ArgumentException for an axis not set up in the Input Manager.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);

        public static bool GetMouseButton(int button) => mouse.held.Contains(button);
        public static bool GetMouseButtonDown(int button) => mouse.down.Contains(button);
        public static bool GetMouseButtonUp(int button) => mouse.up.Contains(button);

        public static bool anyKey => keys.held.Count > 0 || buttons.held.Count > 0 || mouse.held.Count > 0;
        public static bool anyKeyDown => keys.down.Count > 0 || buttons.down.Count > 0 || mouse.down.Count > 0;

        public static string[] GetJoystickNames() => (string[])(JoystickNames ?? new string[0]).Clone();

        // ---- Unity's key names ----

        static Dictionary<string, KeyCode> names;

        /// <summary>The KeyCode of a Unity key name ("a", "1", "[1]", "space", "left shift", "left ctrl", "f1", "joystick button 0"...); "left control"/"right control" are taken as ctrl too.</summary>
        static KeyCode KeyByName(string name)
        {
            if (names == null)
            {
                var n = new Dictionary<string, KeyCode>
                {
                    ["backspace"] = KeyCode.Backspace, ["tab"] = KeyCode.Tab, ["clear"] = KeyCode.Clear, ["return"] = KeyCode.Return,
                    ["pause"] = KeyCode.Pause, ["escape"] = KeyCode.Escape, ["space"] = KeyCode.Space, ["delete"] = KeyCode.Delete,
                    ["[.]"] = KeyCode.KeypadPeriod, ["[/]"] = KeyCode.KeypadDivide, ["[*]"] = KeyCode.KeypadMultiply,
                    ["[-]"] = KeyCode.KeypadMinus, ["[+]"] = KeyCode.KeypadPlus, ["enter"] = KeyCode.KeypadEnter, ["equals"] = KeyCode.KeypadEquals,
                    ["up"] = KeyCode.UpArrow, ["down"] = KeyCode.DownArrow, ["right"] = KeyCode.RightArrow, ["left"] = KeyCode.LeftArrow,
                    ["insert"] = KeyCode.Insert, ["home"] = KeyCode.Home, ["end"] = KeyCode.End, ["page up"] = KeyCode.PageUp, ["page down"] = KeyCode.PageDown,
                    ["numlock"] = KeyCode.Numlock, ["caps lock"] = KeyCode.CapsLock, ["scroll lock"] = KeyCode.ScrollLock,
                    ["right shift"] = KeyCode.RightShift, ["left shift"] = KeyCode.LeftShift,
                    ["right ctrl"] = KeyCode.RightControl, ["left ctrl"] = KeyCode.LeftControl,
                    ["right control"] = KeyCode.RightControl, ["left control"] = KeyCode.LeftControl,
                    ["right alt"] = KeyCode.RightAlt, ["left alt"] = KeyCode.LeftAlt,
                    ["right cmd"] = KeyCode.RightCommand, ["left cmd"] = KeyCode.LeftCommand,
                    ["help"] = KeyCode.Help, ["print screen"] = KeyCode.Print, ["sys req"] = KeyCode.SysReq, ["break"] = KeyCode.Break, ["menu"] = KeyCode.Menu,
                    [","] = KeyCode.Comma, ["-"] = KeyCode.Minus, ["."] = KeyCode.Period, ["/"] = KeyCode.Slash, [";"] = KeyCode.Semicolon,
                    ["="] = KeyCode.Equals, ["["] = KeyCode.LeftBracket, ["\\"] = KeyCode.Backslash, ["]"] = KeyCode.RightBracket,
                    ["`"] = KeyCode.BackQuote, ["'"] = KeyCode.Quote,
                };
                for (int i = 0; i < 26; i++) n[((char)('a' + i)).ToString()] = KeyCode.A + i;
                for (int i = 0; i < 10; i++) { n[i.ToString()] = KeyCode.Alpha0 + i; n["[" + i + "]"] = KeyCode.Keypad0 + i; }
                for (int i = 1; i <= 15; i++) n["f" + i] = KeyCode.F1 + (i - 1);
                for (int i = 0; i <= 6; i++) n["mouse " + i] = KeyCode.Mouse0 + i;
                for (int i = 0; i <= 19; i++) n["joystick button " + i] = KeyCode.JoystickButton0 + i;
                names = n;
            }
            if (name != null && names.TryGetValue(name, out var k)) return k;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }
    }
}
