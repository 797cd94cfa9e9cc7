// Stand-in for the game engine's Input (UnityEngine): keys and touches set by Engine.PressKey and
// Engine.AddTouch for the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly List<KeyCode> nextKeys = new List<KeyCode>();
        internal static readonly List<Touch> nextTouches = new List<Touch>();
        private static KeyCode[] keys = new KeyCode[0];
        private static Touch[] currentTouches = new Touch[0];

        internal static void NextFrame()
        {
            keys = nextKeys.ToArray();
            currentTouches = nextTouches.ToArray();
            nextKeys.Clear();
            nextTouches.Clear();
        }

        public static bool GetKeyDown(KeyCode pkey) { return System.Array.IndexOf(keys, pkey) >= 0; }

        /// <summary>
        /// anyKey is true only on the frame a key was pressed, unlike Unity, where it stays true
        /// while a key is held.
        /// </summary>
        public static bool anyKey { get { return keys.Length > 0; } }

        public static Touch[] touches { get { return (Touch[])currentTouches.Clone(); } }

        public static int touchCount { get { return currentTouches.Length; } }
    }
}
