// Stand-in for UnityEngine's Screen: a 1920x1080 display whose settings are only stored.
namespace UnityEngine
{
    /// <summary>
    /// A fixed 1920x1080 screen that only stores its settings; currentResolution always gives
    /// 1920x1080, unlike Unity, which reports the real display.
    /// </summary>
    public struct Resolution
    {
        public int width;
        public int height;
    }

    public static class Screen
    {
        private static int screenWidth = 1920;
        private static int screenHeight = 1080;

        public static int width
        {
            get { return screenWidth; }
        }

        public static int height
        {
            get { return screenHeight; }
        }

        private static bool fullScreen = true;

        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;

        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        // The display's own resolution.
        public static Resolution currentResolution
        {
            get
            {
                Resolution r = new Resolution();
                r.width = 1920;
                r.height = 1080;
                return r;
            }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            screenWidth = width;
            screenHeight = height;
            fullScreen = fullscreen;
        }

        internal static void Reset()
        {
            SetResolution(1920, 1080, true);
            orientation = ScreenOrientation.LandscapeLeft;
            sleepTimeout = SleepTimeout.SystemSetting;
        }
    }
}
