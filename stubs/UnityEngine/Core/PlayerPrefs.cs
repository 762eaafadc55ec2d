// Stand-in for UnityEngine.PlayerPrefs: kept in one JSON file, PrefsFolder/playerprefs.json,
// written on every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        private static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions
        {
            WriteIndented = true,
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals
        };

        private static Store s_Store;
        private static string s_Path;

        private static Store Data
        {
            get
            {
                string path = Path.Combine(EngineHost.PrefsFolder, "playerprefs.json");
                if (s_Store == null || path != s_Path)
                {
                    s_Path = path;
                    s_Store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path), s_Options) : null;
                    if (s_Store == null) s_Store = new Store();
                }
                return s_Store;
            }
        }

        internal static void Reload()
        {
            s_Store = null;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int v;
            return Data.ints.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            float v;
            return Data.floats.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string v;
            return Data.strings.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            DeleteKey(key, false);
            Data.ints[key] = value;
            // Each change rewrites the whole file at once. Unity keeps PlayerPrefs changes in
            // memory until Save is called or the application quits.
            Save();
        }

        public static void SetFloat(string key, float value)
        {
            DeleteKey(key, false);
            Data.floats[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            DeleteKey(key, false);
            Data.strings[key] = value ?? string.Empty;
            Save();
        }

        public static bool HasKey(string key)
        {
            Store d = Data;
            return d.ints.ContainsKey(key) || d.floats.ContainsKey(key) || d.strings.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            DeleteKey(key, true);
        }

        private static void DeleteKey(string key, bool save)
        {
            Store d = Data;
            d.ints.Remove(key);
            d.floats.Remove(key);
            d.strings.Remove(key);
            if (save) Save();
        }

        public static void DeleteAll()
        {
            Store d = Data;
            d.ints.Clear();
            d.floats.Clear();
            d.strings.Clear();
            Save();
        }

        public static void Save()
        {
            Store d = Data;
            Directory.CreateDirectory(Path.GetDirectoryName(s_Path));
            File.WriteAllText(s_Path, JsonSerializer.Serialize(d, s_Options));
        }
    }
}
