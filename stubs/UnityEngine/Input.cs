// Stand-in for the Unity engine: Input (keys, mouse button 0 and touches fed by the host between frames).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
        internal static List<Touch> nextTouches = new List<Touch>();
        internal static bool nextMouse;
        internal static float nextMouseX;
        static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static Touch[] frameTouches = new Touch[0];
        static bool mouse, mouseBefore;

        public static Vector3 mousePosition { get; private set; }

        internal static void Reset()
        {
            nextKeys.Clear();
            nextTouches.Clear();
            keys.Clear();
            frameTouches = new Touch[0];
            nextMouse = mouse = mouseBefore = false;
            nextMouseX = 0;
            mousePosition = new Vector3();
        }

        // What the host fed since the last frame becomes what this frame sees.
        internal static void NextFrame()
        {
            keys = nextKeys;
            nextKeys = new HashSet<KeyCode>();
            frameTouches = nextTouches.ToArray();
            nextTouches.Clear();
            mouseBefore = mouse;
            mouse = nextMouse;
            mousePosition = new Vector3(nextMouseX, Screen.height / 2f, 0);
        }

        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

        public static bool GetMouseButton(int button) { return button == 0 && mouse; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !mouse && mouseBefore; }

        public static Touch[] touches { get { return (Touch[])frameTouches.Clone(); } }
        public static int touchCount { get { return frameTouches.Length; } }
        public static Touch GetTouch(int index) { return frameTouches[index]; }
    }
}
