// Stand-in for Unity's UnityEngine.PlayerPrefs (engine not available here): kept in playerprefs.json under Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class PlayerPrefs
    {
        static Dictionary<string, string> s_values;
        static string s_file;

        static Dictionary<string, string> Values
        {
            get
            {
                var f = Path.Combine(Application.persistentDataPath, "playerprefs.json");
                if (s_values == null || f != s_file)
                {
                    s_file = f;
                    s_values = File.Exists(f) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(f)) : new Dictionary<string, string>();
                }
                return s_values;
            }
        }
        static string Get(string key, char kind) => Values.TryGetValue(key, out var v) && v.Length > 1 && v[0] == kind ? v.Substring(2) : null;
        static void Set(string key, char kind, string v) { Values[key] = kind + ":" + v; Save(); }

        public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, 's', value ?? "");
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Get(key, 'i') is string s ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Get(key, 'f') is string s ? float.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Get(key, 's') ?? defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save() => File.WriteAllText(s_file ?? Path.Combine(Application.persistentDataPath, "playerprefs.json"), JsonSerializer.Serialize(Values));
    }
}
