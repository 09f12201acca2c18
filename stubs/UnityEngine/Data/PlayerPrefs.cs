// Stand-in for Unity's PlayerPrefs: int/float/string values kept in playerprefs.json under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static PlayerPrefs() { Engine.OnReset += ResetState; }

        static Dictionary<string, object> values;
        static string loadedFrom;

        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        /// <summary>Called by Engine.Reset: drops the in-memory cache (the file stays).</summary>
        internal static void ResetState() { values = null; loadedFrom = null; }

        /// <summary>The values, loaded from the file on first use and again whenever persistentDataPath changes.</summary>
        static Dictionary<string, object> Values
        {
            get
            {
                string path = FilePath;
                if (values != null && loadedFrom == path) return values;
                values = new Dictionary<string, object>();
                loadedFrom = path;
                if (File.Exists(path))
                {
                    try
                    {
                        using var doc = JsonDocument.Parse(File.ReadAllText(path));
                        foreach (var p in doc.RootElement.EnumerateObject())
                        {
                            var v = p.Value;
                            string type = v.GetProperty("type").GetString();
                            var val = v.GetProperty("value");
                            values[p.Name] = type == "int" ? val.GetInt32() : type == "float" ? val.GetSingle() : (object)val.GetString();
                        }
                    }
                    catch (Exception e) when (e is JsonException || e is KeyNotFoundException || e is InvalidOperationException || e is FormatException)
                    {
                        values.Clear(); // a damaged file reads as empty, as Unity's lost prefs would
                    }
                }
                return values;
            }
        }

        /// <summary>
        /// Every SetInt, SetFloat, SetString, DeleteKey and DeleteAll rewrites the whole file at
        /// once here. Unity keeps changes in memory and writes them to disk on Save or when the
        /// application quits.
        /// </summary>
        static void Set(string key, object value) { Values[key] = value; Save(); }

        static T Get<T>(string key, T defaultValue) => Values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }

        /// <summary>Writes the values to the file (every change is also written at once).</summary>
        public static void Save()
        {
            var vals = Values;
            using var stream = File.Create(FilePath);
            using var w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
            w.WriteStartObject();
            foreach (var kv in vals)
            {
                w.WriteStartObject(kv.Key);
                switch (kv.Value)
                {
                    case int i: w.WriteString("type", "int"); w.WriteNumber("value", i); break;
                    case float f: w.WriteString("type", "float"); w.WriteNumber("value", f); break;
                    default: w.WriteString("type", "string"); w.WriteString("value", (string)kv.Value); break;
                }
                w.WriteEndObject();
            }
            w.WriteEndObject();
        }
    }
}
