// Stand-in for the socket.io client's JSONObject: holds real JSON (System.Text.Json nodes); ToString gives JSON text,
// so a string field prints quoted ("name") and a number or boolean bare (3, true), as the table code expects.
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SocketIO
{
    public class JSONObject
    {
        static readonly JsonSerializerOptions TextOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        readonly JsonNode node;

        // An object whose fields are all strings (how the table builds every payload it emits).
        public JSONObject(Dictionary<string, string> fields)
        {
            var obj = new JsonObject();
            foreach (KeyValuePair<string, string> field in fields)
            {
                obj[field.Key] = field.Value;
            }
            node = obj;
        }

        // Parses JSON text; invalid text throws JsonException.
        public JSONObject(string json)
        {
            node = JsonNode.Parse(json);
        }

        JSONObject(JsonNode node)
        {
            this.node = node;
        }

        // The field's value, or null when this is not an object or has no such field.
        public JSONObject GetField(string name)
        {
            JsonObject obj = node as JsonObject;
            JsonNode value;
            if (obj == null || !obj.TryGetPropertyValue(name, out value))
            {
                return null;
            }
            return new JSONObject(value);
        }

        public override string ToString()
        {
            return node == null ? "null" : node.ToJsonString(TextOptions);
        }
    }
}
