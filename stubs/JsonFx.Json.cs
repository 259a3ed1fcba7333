// Stand-in for the JsonFx.Json library (JsonReader and JsonWriter), handing on to
// System.Text.Json. Values come back as LoaderSystem and the components read them: an object is a
// Dictionary<string, object>, an array is typed by its items (Dictionary<string, object>[] for
// objects, string[] for strings, object[] otherwise), a whole number is an int (a long if larger)
// and a number with a fraction or an exponent is a double.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace JsonFx.Json
{
    public class JsonReader
    {
        public static object Deserialize(string value)
        {
            // Malformed text throws System.Text.Json's JsonException here, not JsonFx's own
            // JsonDeserializationException.
            using (JsonDocument document = JsonDocument.Parse(value))
            {
                return Convert(document.RootElement);
            }
        }

        private static object Convert(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> result = new Dictionary<string, object>();
                    foreach (JsonProperty property in element.EnumerateObject()) result[property.Name] = Convert(property.Value);
                    return result;
                case JsonValueKind.Array:
                    object[] items = element.EnumerateArray().Select(Convert).ToArray();
                    if (items.Length > 0 && items.All(i => i is Dictionary<string, object>)) return items.Cast<Dictionary<string, object>>().ToArray();
                    if (items.Length > 0 && items.All(i => i is string)) return items.Cast<string>().ToArray();
                    return items;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    string raw = element.GetRawText();
                    if (raw.IndexOfAny(new[] { '.', 'e', 'E' }) >= 0) return element.GetDouble();
                    int whole;
                    if (element.TryGetInt32(out whole)) return whole;
                    return element.GetInt64();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }
    }

    public class JsonWriter
    {
        public static string Serialize(object value)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (Utf8JsonWriter writer = new Utf8JsonWriter(stream))
                {
                    Write(writer, value);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// Any other type throws NotSupportedException in this stub, whereas JsonFx writes an
        /// object's public properties and fields as a JSON object.
        /// </summary>
        private static void Write(Utf8JsonWriter writer, object value)
        {
            if (value == null) writer.WriteNullValue();
            else if (value is string) writer.WriteStringValue((string)value);
            else if (value is bool) writer.WriteBooleanValue((bool)value);
            else if (value is double || value is float)
            {
                // Written with a decimal point so that it reads back as a double.
                string number = System.Convert.ToDouble(value).ToString("R", CultureInfo.InvariantCulture);
                writer.WriteRawValue(number.IndexOfAny(new[] { '.', 'E', 'e' }) >= 0 ? number : number + ".0");
            }
            else if (value is Enum || value is int || value is long || value is short || value is byte) writer.WriteNumberValue(System.Convert.ToInt64(value));
            else if (value is IDictionary)
            {
                writer.WriteStartObject();
                foreach (DictionaryEntry entry in (IDictionary)value)
                {
                    writer.WritePropertyName(entry.Key.ToString());
                    Write(writer, entry.Value);
                }
                writer.WriteEndObject();
            }
            else if (value is IEnumerable)
            {
                writer.WriteStartArray();
                foreach (object item in (IEnumerable)value) Write(writer, item);
                writer.WriteEndArray();
            }
            else throw new NotSupportedException("JsonWriter: " + value.GetType().Name);
        }
    }
}
