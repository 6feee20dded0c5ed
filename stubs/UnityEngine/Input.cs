// Stand-in for UnityEngine's Input: no touches; a key is down for one frame after
// EngineHost.PressKey.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Touch
    {
        public TouchPhase phase;
    }

    public static class Input
    {
        private static readonly List<Touch> touches = new List<Touch>();
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> keysNextFrame = new HashSet<KeyCode>();

        public static int touchCount
        {
            get { return touches.Count; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        internal static void PressKey(KeyCode key)
        {
            keysNextFrame.Add(key);
        }

        // Called at the start of a frame: keys pressed since the last frame are down in it.
        internal static void BeginFrame()
        {
            keysDown.Clear();
            keysDown.UnionWith(keysNextFrame);
            keysNextFrame.Clear();
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
        }

        internal static void Clear()
        {
            keysDown.Clear();
            keysNextFrame.Clear();
            touches.Clear();
        }
    }
}
