// Stand-in for Unity's UnityEngine.PlayerPrefs: int/string settings kept in a file in Application.persistentDataPath, written on every change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public partial class PlayerPrefs
    {
        const string FileName = "playerprefs.json";

        static Dictionary<string, string[]> s_Values;

        static Dictionary<string, string[]> Values
        {
            get
            {
                if (s_Values == null)
                    s_Values = Load();
                return s_Values;
            }
        }

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, FileName); }
        }

        static Dictionary<string, string[]> Load()
        {
            try
            {
                if (File.Exists(FilePath))
                {
                    Dictionary<string, string[]> d = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath));
                    if (d != null)
                        return d;
                }
            }
            catch (Exception e)
            {
                Debug.LogWarning("PlayerPrefs: cannot read " + FilePath + ": " + e.Message);
            }
            return new Dictionary<string, string[]>();
        }

        static void Write()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true }));
        }

        internal static void ResetCache()
        {
            s_Values = null;
        }

        static void Set(string key, string type, string value)
        {
            Values[key] = new[] { type, value };
            // Every change goes to disk at once here, while Unity keeps changes in memory until
            // Save or quit.
            Write();
        }

        static string Get(string key, string type)
        {
            string[] entry;
            if (key != null && Values.TryGetValue(key, out entry) && entry != null && entry.Length == 2 && entry[0] == type)
                return entry[1];
            return null;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, "int", value.ToString(CultureInfo.InvariantCulture));
        }

        public static int GetInt(string key, int defaultValue)
        {
            string v = Get(key, "int");
            int result;
            return v != null && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static void SetString(string key, string value)
        {
            Set(key, "string", value ?? string.Empty);
        }

        public static string GetString(string key, string defaultValue)
        {
            return Get(key, "string") ?? defaultValue;
        }

        public static string GetString(string key)
        {
            return GetString(key, string.Empty);
        }

        public static void DeleteKey(string key)
        {
            if (key != null && Values.Remove(key))
                Write();
        }

        public static void Save()
        {
            Write();
        }
    }
}
