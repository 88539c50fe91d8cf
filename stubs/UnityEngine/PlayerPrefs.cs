// Stand-in for UnityEngine.PlayerPrefs: int/string values kept in memory and written to
// <GAME_DATA>/prefs.json (GAME_DATA defaults to ./data); re-read when GAME_DATA names another folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Only int and string values are kept here: there is no SetFloat or GetFloat, which Unity's
    /// PlayerPrefs has.
    /// </summary>
    public static class PlayerPrefs
    {
        static string loadedFolder;
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static string Folder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("GAME_DATA");
                if (string.IsNullOrEmpty(folder)) folder = "./data";
                return Path.GetFullPath(folder);
            }
        }

        static string FilePath { get { return Path.Combine(Folder, "prefs.json"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                string folder = Folder;
                if (folder != loadedFolder)
                {
                    loadedFolder = folder;
                    Load();
                }
                return values;
            }
        }

        // File shape: {"int":{"k":1},"string":{"k":"v"}}
        static void Load()
        {
            values.Clear();
            string file = FilePath;
            if (!File.Exists(file)) return;
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
            {
                JsonElement root = doc.RootElement;
                JsonElement section;
                if (root.TryGetProperty("int", out section))
                    foreach (JsonProperty p in section.EnumerateObject()) values[p.Name] = p.Value.GetInt32();
                if (root.TryGetProperty("string", out section))
                    foreach (JsonProperty p in section.EnumerateObject()) values[p.Name] = p.Value.GetString();
            }
        }

        public static void Save()
        {
            Dictionary<string, object> all = Values;
            Directory.CreateDirectory(loadedFolder);
            using (MemoryStream stream = new MemoryStream())
            {
                using (Utf8JsonWriter w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                {
                    w.WriteStartObject();
                    WriteSection(w, all, "int", typeof(int));
                    WriteSection(w, all, "string", typeof(string));
                    w.WriteEndObject();
                }
                File.WriteAllBytes(Path.Combine(loadedFolder, "prefs.json"), stream.ToArray());
            }
        }

        static void WriteSection(Utf8JsonWriter w, Dictionary<string, object> all, string section, Type type)
        {
            w.WriteStartObject(section);
            foreach (KeyValuePair<string, object> kv in all)
            {
                if (kv.Value.GetType() != type) continue;
                if (kv.Value is int i) w.WriteNumber(kv.Key, i);
                else w.WriteString(kv.Key, (string)kv.Value);
            }
            w.WriteEndObject();
        }

        // Every change is written at once, so a value survives the program's end as it does on a device.
        static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int i ? i : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string s ? s : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key)) Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }
}
