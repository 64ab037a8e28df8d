// Stand-in for Unity's UnityEngine.Debug (engine not available here): logs go to stdout/stderr.
using System;

namespace UnityEngine
{
    public class Debug
    {
        static string S(object m) => m == null ? "Null" : m.ToString();
        public static void Log(object message) => Console.Out.WriteLine(S(message));
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + S(message));
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + S(message));
        /// <summary>
        /// Always false; Unity is true in the editor and development builds.
        /// </summary>
        public static bool isDebugBuild => false;
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
        public static void LogException(Exception exception, Object context) => LogException(exception);
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }
}
