// Stand-in for UnityEngine.Input, fed by the host: PressButton (a quick press: down in the next
// frame, up in the one after), SetAxis (held until set back) and SetMouse. No touches.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Return = 13,
        Escape = 27,
        Space = 32
    }

    public static class Input
    {
        private static HashSet<string> s_Queued = new HashSet<string>();
        private static HashSet<string> s_Down = new HashSet<string>();
        private static HashSet<string> s_Up = new HashSet<string>();
        private static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        private static Vector3 s_MousePosition;
        private static bool s_MouseHeld, s_MouseWasHeld, s_MouseDown, s_MouseUp;

        public static bool multiTouchEnabled { get; set; } = true;

        public static int touchCount { get { return 0; } }

        public static Vector3 acceleration { get { return Vector3.zero; } }

        public static Vector3 mousePosition { get { return s_MousePosition; } }

        public static bool anyKeyDown { get { return s_Down.Count > 0 || s_MouseDown; } }

        public static bool GetButton(string buttonName) { return s_Down.Contains(buttonName); }

        public static bool GetButtonDown(string buttonName) { return s_Down.Contains(buttonName); }

        public static bool GetButtonUp(string buttonName) { return s_Up.Contains(buttonName); }

        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key.ToString()); }

        public static float GetAxis(string axisName)
        {
            float v;
            return s_Axes.TryGetValue(axisName, out v) ? v : 0f;
        }

        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }

        public static bool GetMouseButton(int button) { return button == 0 && s_MouseHeld; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && s_MouseDown; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && s_MouseUp; }

        /// <summary>Stand-in feed: the button is down in the next frame and up in the one after.</summary>
        public static void PressButton(string name)
        {
            s_Queued.Add(name);
        }

        /// <summary>Stand-in feed: the axis keeps this value until it is set again.</summary>
        public static void SetAxis(string name, float value)
        {
            s_Axes[name] = value;
        }

        /// <summary>Stand-in feed: pointer position and whether the left button is held from the next frame.</summary>
        public static void SetMouse(Vector3 position, bool down)
        {
            s_MousePosition = position;
            s_MouseHeld = down;
        }

        internal static void BeginFrame()
        {
            HashSet<string> spare = s_Up;
            s_Up = s_Down;
            s_Down = s_Queued;
            spare.Clear();
            s_Queued = spare;
            s_MouseDown = s_MouseHeld && !s_MouseWasHeld;
            s_MouseUp = !s_MouseHeld && s_MouseWasHeld;
            s_MouseWasHeld = s_MouseHeld;
        }

        internal static void Reset()
        {
            s_Queued.Clear();
            s_Down.Clear();
            s_Up.Clear();
            s_Axes.Clear();
            s_MousePosition = Vector3.zero;
            s_MouseHeld = s_MouseWasHeld = s_MouseDown = s_MouseUp = false;
        }
    }
}
