// Stand-in for the Unity engine: PlayerPrefs (a key-value store saved as JSON in the persistent-data folder).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static PlayerPrefs() { Host.reset += () => values = null; }

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                return values;
            }
        }

        /// <summary>
        /// Each SetInt or SetString writes the file at once in this stub, whereas Unity writes
        /// preferences to disk only on Save or when the application quits.
        /// </summary>
        static void Set(string key, string value) { Values[key] = value; Save(); }

        public static void SetInt(string key, int value) { Set(key, "i" + value); }
        public static void SetString(string key, string value) { Set(key, "s" + value); }
        public static int GetInt(string key)
        {
            string v;
            return Values.TryGetValue(key, out v) && v[0] == 'i' ? int.Parse(v.Substring(1)) : 0;
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            string v;
            return Values.TryGetValue(key, out v) && v[0] == 's' ? v.Substring(1) : defaultValue;
        }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }
}
