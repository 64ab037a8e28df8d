// Stand-in for Unity's UnityEngine.Application (engine not available here).
using System;
using System.IO;

namespace UnityEngine
{
    public class Application
    {
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
        /// <summary>
        /// Unlike Unity's per-user folder: UNITY_PERSISTENT_DATA_PATH or dataPath/persistent,
        /// created on each read.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                var p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(dataPath, "persistent");
                Directory.CreateDirectory(p);
                return p;
            }
        }
        public static RuntimePlatform platform =>
            OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
        public static bool isPlaying => true;
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static void Quit() => EngineLoop.RequestQuit();
        /// <summary>
        /// Only logs; Unity opens the URL.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }
}
