// Stand-in for Unity's UnityEngine.SystemInfo (engine not available here): facts about this machine.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public class SystemInfo
    {
        static string s_id;
        // A stable id for this machine (SHA-1 of its machine id); UNITY_DEVICE_UNIQUE_IDENTIFIER overrides it (tests running several clients).
        public static string deviceUniqueIdentifier
        {
            get
            {
                var env = Environment.GetEnvironmentVariable("UNITY_DEVICE_UNIQUE_IDENTIFIER");
                if (!string.IsNullOrEmpty(env)) return env;
                if (s_id != null) return s_id;
                string seed = Environment.MachineName;
                foreach (var f in new[] { "/etc/machine-id", "/var/lib/dbus/machine-id" })
                    if (File.Exists(f)) { seed = File.ReadAllText(f).Trim(); break; }
                return s_id = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(seed))).ToLowerInvariant();
            }
        }
        public static int processorCount => Environment.ProcessorCount;
        public static int processorFrequency
        {
            get
            {
                try
                {
                    foreach (var l in File.ReadLines("/proc/cpuinfo"))
                        if (l.StartsWith("cpu MHz")) return (int)double.Parse(l.Substring(l.IndexOf(':') + 1), System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (Exception) { }
                // This gives 0 where /proc/cpuinfo is missing, unreadable or has no "cpu MHz"
                // line.
                return 0;
            }
        }
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
        /// <summary>
        /// This is always 0 here, while Unity reports the graphics memory in megabytes.
        /// </summary>
        public static int graphicsMemorySize => 0;
    }
}
