// Stand-in for UnityEngine's Time: game time advanced by the frame loop, not the wall clock.
namespace UnityEngine
{
    /// <summary>
    /// Frame-loop times; realtimeSinceStartup here equals unscaledTime, unlike Unity's, which
    /// follows the real clock mid-frame.
    /// </summary>
    public static class Time
    {
        public static float time
        {
            get { return (float)Runtime.time; }
        }

        public static float deltaTime
        {
            get { return Runtime.deltaTime; }
        }

        public static float unscaledTime
        {
            get { return (float)Runtime.unscaledTime; }
        }

        public static float unscaledDeltaTime
        {
            get { return Runtime.unscaledDeltaTime; }
        }

        public static float realtimeSinceStartup
        {
            get { return (float)Runtime.unscaledTime; }
        }

        public static int frameCount
        {
            get { return Runtime.frameCount; }
        }

        public static float timeScale
        {
            get { return Runtime.timeScale; }
            set { Runtime.timeScale = value < 0f ? 0f : value; }
        }
    }
}
