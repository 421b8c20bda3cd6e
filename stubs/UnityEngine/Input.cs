// Stand-in for UnityEngine.Input: the host sets buttons and the mouse; Down/Up last one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<string> s_Held = new HashSet<string>(), s_PendingDown = new HashSet<string>(), s_PendingUp = new HashSet<string>();
        static HashSet<string> s_Down = new HashSet<string>(), s_Up = new HashSet<string>();

        internal static void Set(string name, bool held)
        {
            if (held ? s_Held.Add(name) : s_Held.Remove(name)) (held ? s_PendingDown : s_PendingUp).Add(name);
        }

        internal static void Latch()
        {
            s_Down = new HashSet<string>(s_PendingDown);
            s_Up = new HashSet<string>(s_PendingUp);
            s_PendingDown.Clear();
            s_PendingUp.Clear();
        }

        internal static void Reset()
        {
            s_Held.Clear(); s_PendingDown.Clear(); s_PendingUp.Clear(); s_Down.Clear(); s_Up.Clear();
        }

        internal static string Key(KeyCode k) { return "key:" + k; }
        static string Mouse(int b) { return "Fire" + (b + 1); }   // mouse buttons 0,1,2 are Fire1,Fire2,Fire3 as in the default input axes

        /// <summary>
        /// Any button name is accepted, and one that is never set reads false; Unity throws an
        /// ArgumentException for a button that is not set up in its input settings.
        /// </summary>
        public static bool GetButtonDown(string buttonName) { return s_Down.Contains(buttonName); }
        public static bool GetButtonUp(string buttonName) { return s_Up.Contains(buttonName); }
        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(Key(key)); }
        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(Key(key)); }
        public static bool GetMouseButton(int button) { return s_Held.Contains(Mouse(button)); }
        public static bool GetMouseButtonDown(int button) { return s_Down.Contains(Mouse(button)); }
        public static bool GetMouseButtonUp(int button) { return s_Up.Contains(Mouse(button)); }
        /// <summary>
        /// Always 0 here, whatever the axis; Unity returns the axis's current input value.
        /// </summary>
        public static float GetAxis(string axisName) { return 0f; }
        public static Vector3 mousePosition { get { return Host.MousePosition; } }
    }
}
