// Stand-in for Unity's UnityEngine.Screen (engine not available here): a fixed-size virtual screen.
namespace UnityEngine
{
    public class Screen
    {
        /// <summary>
        /// These sizes are fixed here, while Unity reports the real screen or window.
        /// </summary>
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
        public static bool autorotateToPortrait { get; set; } = true;
        public static bool autorotateToPortraitUpsideDown { get; set; } = true;
    }
}
