// Stand-in for UnityEngine.JsonUtility with Unity's rules: public fields and [SerializeField] fields only (no properties),
// nested [Serializable] classes, arrays and List<T>, enums as numbers; fields missing from the JSON keep their value;
// a value of the wrong JSON kind (e.g. "5" for an int) is not taken. Read with System.Text.Json, written compact.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        const int MaxDepth = 10;

        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            object target = Activator.CreateInstance(type, true);
            Overwrite(json, ref target);
            return target;
        }

        static void Overwrite(string json, ref object target)
        {
            JsonDocument doc;
            try
            {
                doc = JsonDocument.Parse(json);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message);
            }
            using (doc)
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object)
                    throw new ArgumentException("JSON must represent an object type.");
                target = ReadObject(doc.RootElement, target, 0);
            }
        }

        // The fields Unity serialises, base class fields first.
        static List<FieldInfo> SerializedFields(Type type)
        {
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType) chain.Insert(0, t);
            List<FieldInfo> fields = new List<FieldInfo>();
            foreach (Type t in chain)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    if (!IsSerializable(f.FieldType)) continue;
                    fields.Add(f);
                }
            }
            return fields;
        }

        static bool IsSerializable(Type type)
        {
            if (type.IsPrimitive || type == typeof(string) || type.IsEnum) return true;
            if (type.IsArray) return type.GetArrayRank() == 1 && IsElement(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return IsElement(type.GetGenericArguments()[0]);
            return IsSerializableObject(type);
        }

        // Unity serialises no list of lists.
        static bool IsElement(Type type)
        {
            return !type.IsArray && !(type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) && IsSerializable(type);
        }

        static bool IsSerializableObject(Type type)
        {
            // Fields typed as engine objects are left out of both reading and writing here,
            // whereas Unity's JsonUtility writes such a reference as an object holding its
            // instance ID.
            if (typeof(Object).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface || type.IsGenericTypeDefinition) return false;
            return type.IsDefined(typeof(SerializableAttribute), false);
        }

        static object ReadObject(JsonElement element, object target, int depth)
        {
            Dictionary<string, JsonElement> props = new Dictionary<string, JsonElement>();
            foreach (JsonProperty p in element.EnumerateObject()) props[p.Name] = p.Value;
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                JsonElement value;
                if (!props.TryGetValue(f.Name, out value)) continue;
                object result;
                if (TryRead(value, f.FieldType, f.GetValue(target), depth + 1, out result)) f.SetValue(target, result);
            }
            return target;
        }

        static bool TryRead(JsonElement value, Type type, object current, int depth, out object result)
        {
            result = null;
            if (depth > MaxDepth) return false;
            if (type == typeof(string))
            {
                if (value.ValueKind != JsonValueKind.String) return false;
                result = value.GetString();
                return true;
            }
            if (type == typeof(bool))
            {
                if (value.ValueKind != JsonValueKind.True && value.ValueKind != JsonValueKind.False) return false;
                result = value.GetBoolean();
                return true;
            }
            if (type.IsEnum || type.IsPrimitive)
            {
                if (value.ValueKind != JsonValueKind.Number) return false;
                Type numeric = type.IsEnum ? Enum.GetUnderlyingType(type) : type;
                object number;
                if (numeric == typeof(float) || numeric == typeof(double))
                    number = Convert.ChangeType(value.GetDouble(), numeric, CultureInfo.InvariantCulture);
                else if (numeric == typeof(char))
                    number = (char)value.GetInt32();
                else
                {
                    long l;
                    if (!value.TryGetInt64(out l)) l = (long)value.GetDouble();
                    try
                    {
                        number = Convert.ChangeType(l, numeric, CultureInfo.InvariantCulture);
                    }
                    catch (OverflowException)
                    {
                        return false;
                    }
                }
                result = type.IsEnum ? Enum.ToObject(type, number) : number;
                return true;
            }
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                if (value.ValueKind != JsonValueKind.Array) return false;
                Type elementType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType));
                foreach (JsonElement item in value.EnumerateArray())
                {
                    object element;
                    if (!TryRead(item, elementType, null, depth, out element)) element = DefaultOf(elementType);
                    list.Add(element);
                }
                if (type.IsArray)
                {
                    Array array = Array.CreateInstance(elementType, list.Count);
                    list.CopyTo(array, 0);
                    result = array;
                }
                else
                {
                    result = list;
                }
                return true;
            }
            if (value.ValueKind != JsonValueKind.Object) return false;
            object target = current ?? Activator.CreateInstance(type, true);
            result = ReadObject(value, target, depth);
            return true;
        }

        static object DefaultOf(Type type)
        {
            if (type == typeof(string)) return "";
            if (type.IsValueType || IsSerializableObject(type)) return Activator.CreateInstance(type, true);
            return null;
        }

        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            JsonWriterOptions options = new JsonWriterOptions
            {
                Indented = prettyPrint,
                IndentSize = 4,
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
            };
            using (MemoryStream stream = new MemoryStream())
            {
                using (Utf8JsonWriter w = new Utf8JsonWriter(stream, options))
                {
                    WriteObject(w, obj, 0);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        static void WriteObject(Utf8JsonWriter w, object obj, int depth)
        {
            w.WriteStartObject();
            foreach (FieldInfo f in SerializedFields(obj.GetType()))
            {
                if (depth >= MaxDepth && IsSerializableObject(f.FieldType)) continue;
                w.WritePropertyName(f.Name);
                WriteValue(w, f.GetValue(obj), f.FieldType, depth + 1);
            }
            w.WriteEndObject();
        }

        // Like Unity: a null string is "", a null list [], a null nested object one with default fields.
        static void WriteValue(Utf8JsonWriter w, object value, Type type, int depth)
        {
            if (type == typeof(string)) w.WriteStringValue((string)value ?? "");
            else if (type == typeof(bool)) w.WriteBooleanValue((bool)value);
            else if (type == typeof(float)) w.WriteNumberValue((float)value);
            else if (type == typeof(double)) w.WriteNumberValue((double)value);
            else if (type == typeof(char)) w.WriteNumberValue((int)(char)value);
            else if (type.IsEnum) w.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
            else if (type == typeof(ulong)) w.WriteNumberValue((ulong)value);
            else if (type.IsPrimitive) w.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
            else if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type elementType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                w.WriteStartArray();
                if (value != null)
                    foreach (object item in (IEnumerable)value)
                        WriteValue(w, item, elementType, depth);
                w.WriteEndArray();
            }
            else WriteObject(w, value ?? Activator.CreateInstance(type, true), depth);
        }
    }
}
