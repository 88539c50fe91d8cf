// Stand-in for the MiniJSON copies bundled with the app's plugins (ANMiniJSON, Facebook.MiniJSON, OneSignalPush.MiniJSON):
// Deserialize to Dictionary<string,object> / List<object> / string / long / double / bool / null, Serialize back to JSON text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSONStandIn
{
    // The one implementation behind the three public Json classes; System.Text.Json does the reading and writing.
    internal static class JsonText
    {
        static readonly JsonWriterOptions WriterOptions = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static object Deserialize(string json)
        {
            if (json == null)
            {
                return null;
            }
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json))
                {
                    return ToObject(doc.RootElement);
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        static object ToObject(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var dict = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        dict[p.Name] = ToObject(p.Value);
                    }
                    return dict;
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray())
                    {
                        list.Add(ToObject(item));
                    }
                    return list;
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    long l;
                    if (e.TryGetInt64(out l))
                    {
                        return l;
                    }
                    return e.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        public static string Serialize(object value)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new Utf8JsonWriter(stream, WriterOptions))
                {
                    Write(writer, value);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        static void Write(Utf8JsonWriter w, object value)
        {
            switch (value)
            {
                case null:
                    w.WriteNullValue();
                    break;
                case string s:
                    w.WriteStringValue(s);
                    break;
                case char c:
                    w.WriteStringValue(c.ToString());
                    break;
                case bool b:
                    w.WriteBooleanValue(b);
                    break;
                case float f:
                    // A NaN or infinite float or double makes Utf8JsonWriter throw
                    // ArgumentException here, where MiniJSON writes the value's text unchecked.
                    w.WriteNumberValue(f);
                    break;
                case double d:
                    w.WriteNumberValue(d);
                    break;
                case decimal m:
                    w.WriteNumberValue(m);
                    break;
                case sbyte or byte or short or ushort or int or uint or long:
                    w.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
                    break;
                case ulong u:
                    w.WriteNumberValue(u);
                    break;
                case IDictionary dict:
                    w.WriteStartObject();
                    foreach (DictionaryEntry entry in dict)
                    {
                        w.WritePropertyName(entry.Key.ToString());
                        Write(w, entry.Value);
                    }
                    w.WriteEndObject();
                    break;
                case IEnumerable list:
                    w.WriteStartArray();
                    foreach (object item in list)
                    {
                        Write(w, item);
                    }
                    w.WriteEndArray();
                    break;
                default:
                    w.WriteStringValue(Convert.ToString(value, CultureInfo.InvariantCulture));
                    break;
            }
        }
    }
}

namespace ANMiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json)
        {
            return MiniJSONStandIn.JsonText.Deserialize(json);
        }

        public static string Serialize(object obj)
        {
            return MiniJSONStandIn.JsonText.Serialize(obj);
        }
    }
}

namespace Facebook.MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json)
        {
            return MiniJSONStandIn.JsonText.Deserialize(json);
        }
    }
}

namespace OneSignalPush.MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json)
        {
            return MiniJSONStandIn.JsonText.Deserialize(json);
        }

        public static string Serialize(object obj)
        {
            return MiniJSONStandIn.JsonText.Serialize(obj);
        }
    }
}
