// Stand-in for the Unity engine: Screen (a 1280x720 landscape display).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;

        public static Resolution currentResolution { get { return new Resolution { width = 1280, height = 720 }; } }

        /// <summary>
        /// The fullscreen flag and refresh rate are ignored; Unity applies both.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            Screen.width = width;
            Screen.height = height;
        }

        internal static void Reset()
        {
            width = 1280;
            height = 720;
            orientation = ScreenOrientation.LandscapeLeft;
        }
    }
}
