// Stand-in for Unity's UnityEngine.Time (engine not available here): advanced by EngineLoop.Tick.
namespace UnityEngine
{
    public class Time
    {
        internal static float s_deltaTime, s_unscaledDeltaTime, s_time, s_realtime, s_fixedTime;
        internal static bool s_inFixed;
        public static float deltaTime => s_inFixed ? fixedDeltaTime : s_deltaTime;
        public static float unscaledDeltaTime => s_unscaledDeltaTime;
        public static float time => s_inFixed ? s_fixedTime : s_time;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedUnscaledDeltaTime => timeScale > 0f ? fixedDeltaTime / timeScale : fixedDeltaTime;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
        /// <summary>
        /// This moves only when the loop ticks here, while Unity reads the real clock on each call.
        /// </summary>
        public static float realtimeSinceStartup => s_realtime;
    }
}
