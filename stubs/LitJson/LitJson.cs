// Stand-in for LitJson (no registry serves it): only what the scripts call, parsing handed on to System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace LitJson
{
    public class JsonData
    {
        private readonly JsonElement element;

        public JsonData(JsonElement element) { this.element = element; }

        public JsonData this[string prop]
        {
            get
            {
                if (element.ValueKind != JsonValueKind.Object || !element.TryGetProperty(prop, out JsonElement value))
                    throw new KeyNotFoundException("The given key '" + prop + "' was not present.");
                return new JsonData(value);
            }
        }

        /// <summary>
        /// An object or array gives its raw JSON text in this stub, unlike LitJson, whose ToString
        /// gives a fixed placeholder for them.
        /// </summary>
        public override string ToString()
        {
            return element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText();
        }
    }

    public static class JsonMapper
    {
        public static JsonData ToObject(string json)
        {
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json))
                    return new JsonData(doc.RootElement.Clone());
            }
            catch (System.Text.Json.JsonException e) { throw new JsonException(e.Message, e); }
        }
    }

    /// <summary>What LitJson throws for a text that is not JSON.</summary>
    public class JsonException : System.Exception
    {
        public JsonException(string message, System.Exception inner) : base(message, inner) { }
    }
}
