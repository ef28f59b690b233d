// Stand-in for Unity's PlayerPrefs: a key/value store kept in PlayerPrefs.txt under Engine.PersistentDataPath,
// written at each change and on Save, read again by Engine.Reset.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static void DeleteAll() { values.Clear(); Save(); }

        /// <summary>
        /// Writes the whole file on every set, whereas Unity keeps changes in memory until Save or
        /// quitting.
        /// </summary>
        static void Set(string key, object value) { values[key] = value; Save(); }

        static string FilePath(string dir) => Path.Combine(dir, "PlayerPrefs.txt");

        // One line per key: type letter, key and value, tab-separated and escaped.
        public static void Save()
        {
            var lines = values.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t" +
                Uri.EscapeDataString(kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
            File.WriteAllLines(FilePath(Engine.PersistentDataPath), lines);
        }

        internal static void Load()
        {
            values.Clear();
            var dir = Engine.PersistentOrNull;
            if (dir == null || !File.Exists(FilePath(dir))) return;
            foreach (var line in File.ReadAllLines(FilePath(dir)))
            {
                var p = line.Split('\t');
                if (p.Length != 3) continue;
                string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
                values[key] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
            }
        }
    }
}
