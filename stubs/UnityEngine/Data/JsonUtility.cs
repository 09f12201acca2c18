// Stand-in for Unity's JsonUtility: reflection over the fields Unity serializes, read and written with System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Unity's rules: public fields and [SerializeField] non-public ones (base class first), not static, const,
    /// readonly or [NonSerialized]; values are primitives, strings, enums (as numbers), [Serializable]
    /// classes/structs (Vector2/3, Quaternion, Color as objects with their fields), one-dimensional arrays and
    /// List&lt;T&gt; of those. A null string is written as "", a null array/list as [], a null nested class as a
    /// fresh instance. Nesting stops at depth 10.
    /// </summary>
    public static class JsonUtility
    {
        const int MaxDepth = 10;

        public static string ToJson(object obj) => ToJson(obj, false);

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            Type t = obj.GetType();
            if (IsLeaf(t) || ElementType(t) != null) return "{}";
            using var ms = new MemoryStream();
            using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = prettyPrint, IndentSize = 4, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                WriteObject(w, obj, 0);
            return Encoding.UTF8.GetString(ms.ToArray());
        }

        /// <summary>A new T filled from the JSON; default(T) for null or "" (as Unity gives).</summary>
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            // An instance is made for any type here, including MonoBehaviour and ScriptableObject
            // types, whereas Unity's FromJson throws an ArgumentException for those.
            object obj = Create(type);
            Populate(Parse(json), ref obj, 0);
            return obj;
        }

        static JsonElement Parse(string json)
        {
            try
            {
                using var doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
                if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
                return doc.RootElement.Clone();
            }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
        }

        // ---- which fields and types Unity serializes ----

        static bool IsLeaf(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string);

        /// <summary>The element type of a T[] or List&lt;T&gt;, else null.</summary>
        static Type ElementType(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 ? t.GetElementType() : null;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
            return null;
        }

        /// <summary>
        /// Fields of UnityEngine.Object types are skipped entirely in this stub, whereas Unity's
        /// JsonUtility writes each such reference as an object holding an instanceID.
        /// </summary>
        static bool IsSerializableClass(Type t)
            => !t.IsAbstract && !t.IsGenericType && !t.IsPointer && t.IsDefined(typeof(SerializableAttribute), false)
               && !typeof(Object).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System", StringComparison.Ordinal);

        static bool IsSerializableType(Type t)
        {
            if (IsLeaf(t)) return t != typeof(IntPtr) && t != typeof(UIntPtr);
            Type e = ElementType(t);
            if (e != null) return ElementType(e) == null && (IsLeaf(e) || IsSerializableClass(e));
            return IsSerializableClass(t);
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        static FieldInfo[] Fields(Type t)
        {
            lock (fieldCache)
            {
                if (fieldCache.TryGetValue(t, out var cached)) return cached;
                var chain = new List<Type>();
                for (Type b = t; b != null && b != typeof(object) && b != typeof(ValueType); b = b.BaseType) chain.Insert(0, b);
                var list = new List<FieldInfo>();
                foreach (Type b in chain)
                    foreach (var f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly
                            && IsSerializableType(f.FieldType))
                            list.Add(f);
                return fieldCache[t] = list.ToArray();
            }
        }

        static object Create(Type t)
        {
            if (t == typeof(string)) return "";
            if (t.IsValueType) return Activator.CreateInstance(t);
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }

        // ---- writing ----

        static void WriteObject(Utf8JsonWriter w, object obj, int depth)
        {
            w.WriteStartObject();
            if (depth <= MaxDepth)
                foreach (var f in Fields(obj.GetType()))
                {
                    if (depth == MaxDepth && !IsLeaf(f.FieldType)) continue;
                    w.WritePropertyName(f.Name);
                    WriteValue(w, f.FieldType, f.GetValue(obj), depth);
                }
            w.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter w, Type t, object v, int depth)
        {
            if (t == typeof(string)) { w.WriteStringValue((string)v ?? ""); return; }
            if (t == typeof(bool)) { w.WriteBooleanValue((bool)v); return; }
            if (t == typeof(float) || t == typeof(double))
            {
                double d = Convert.ToDouble(v, CultureInfo.InvariantCulture);
                if (double.IsNaN(d) || double.IsInfinity(d)) w.WriteStringValue(d.ToString(CultureInfo.InvariantCulture));
                else if (t == typeof(float)) w.WriteNumberValue((float)v);
                else w.WriteNumberValue(d);
                return;
            }
            if (t == typeof(ulong)) { w.WriteNumberValue((ulong)v); return; }
            if (t.IsPrimitive || t.IsEnum) { w.WriteNumberValue(Convert.ToInt64(v, CultureInfo.InvariantCulture)); return; }
            Type e = ElementType(t);
            if (e != null)
            {
                w.WriteStartArray();
                if (v != null)
                    foreach (var item in (IEnumerable)v)
                        if (IsLeaf(e)) WriteValue(w, e, item, depth);
                        else WriteObject(w, item ?? Create(e), depth + 1);
                w.WriteEndArray();
                return;
            }
            WriteObject(w, v ?? Create(t), depth + 1);
        }

        // ---- reading ----

        static void Populate(JsonElement json, ref object obj, int depth)
        {
            if (depth > MaxDepth) return;
            foreach (var f in Fields(obj.GetType()))
            {
                if (!json.TryGetProperty(f.Name, out var el)) continue;
                if (TryRead(el, f.FieldType, f.GetValue(obj), depth, out object value)) f.SetValue(obj, value);
            }
        }

        /// <summary>The value of el as type t; false (field left as it was) when the JSON kind doesn't fit.</summary>
        static bool TryRead(JsonElement el, Type t, object existing, int depth, out object value)
        {
            value = existing;
            var kind = el.ValueKind;
            if (t == typeof(string))
            {
                if (kind == JsonValueKind.String) { value = el.GetString(); return true; }
                return false;
            }
            if (t == typeof(bool))
            {
                if (kind == JsonValueKind.True || kind == JsonValueKind.False) { value = el.GetBoolean(); return true; }
                if (kind == JsonValueKind.Number) { value = el.GetDouble() != 0; return true; }
                return false;
            }
            if (t.IsPrimitive || t.IsEnum)
            {
                double d;
                if (kind == JsonValueKind.Number) d = el.GetDouble();
                else if (kind == JsonValueKind.String && (t == typeof(float) || t == typeof(double))
                         && double.TryParse(el.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out d)) { }
                else return false;
                if (t == typeof(float)) value = (float)d;
                else if (t == typeof(double)) value = d;
                else if (t == typeof(ulong)) value = el.GetUInt64();
                else if (t.IsEnum) value = Enum.ToObject(t, el.GetInt64());
                else if (t == typeof(char)) value = (char)el.GetInt32();
                else value = Convert.ChangeType(kind == JsonValueKind.Number && el.TryGetInt64(out long l) ? l : (long)d, t, CultureInfo.InvariantCulture);
                return true;
            }
            Type e = ElementType(t);
            if (e != null)
            {
                if (kind != JsonValueKind.Array) return false;
                var items = new List<object>();
                foreach (var item in el.EnumerateArray())
                {
                    TryRead(item, e, IsLeaf(e) && e != typeof(string) ? Activator.CreateInstance(e) : (e == typeof(string) ? "" : null), depth + 1, out object iv);
                    items.Add(iv ?? Create(e));
                }
                if (t.IsArray)
                {
                    var arr = Array.CreateInstance(e, items.Count);
                    for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
                    value = arr;
                }
                else
                {
                    var list = (IList)Activator.CreateInstance(t);
                    foreach (var iv in items) list.Add(iv);
                    value = list;
                }
                return true;
            }
            if (kind != JsonValueKind.Object) return false;
            object obj = existing ?? Create(t);
            Populate(el, ref obj, depth + 1);
            value = obj;
            return true;
        }
    }
}
