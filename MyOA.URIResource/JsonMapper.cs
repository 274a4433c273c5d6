using System;
using System.Drawing;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MyOA.URIResource
{
    /// <summary>
    /// Text to JsonData and objects to and from JsonData by their public fields and properties.
    /// Rectangle and RectangleF are written as {X, Y, Width, Height}.
    /// </summary>
    public static class JsonMapper
    {
        /// <summary>
        /// Replace makes deserializing swap in new collections rather than add to ones a
        /// constructor already filled; None keeps date-like strings as strings.
        /// </summary>
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            Converters = { new RectangleConverter() },
            DateParseHandling = DateParseHandling.None,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        public static JsonData ToObject(string json)
        {
            using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
            {
                // Empty or whitespace-only text has no token and throws here.
                if (!reader.Read())
                    throw new JsonReaderException("No JSON text");
                return JsonData.Read(reader);
            }
        }

        public static JsonData ConvertToJsonData<T>(this T obj)
        {
            // Goes through JSON text, so members follow Newtonsoft's rules; a null object becomes
            // JSON null and returns null.
            return ToObject(JsonConvert.SerializeObject(obj, settings));
        }

        public static T ParseFromJsonData<T>(this string json)
        {
            return JsonConvert.DeserializeObject<T>(json, settings);
        }

        public static T ParseFromJsonData<T>(this JsonData data)
        {
            // A null JsonData is sent as the literal null instead of failing on ToJson.
            return ParseFromJsonData<T>(data == null ? "null" : data.ToJson());
        }

        private class RectangleConverter : JsonConverter
        {
            public override bool CanConvert(Type t) => t == typeof(Rectangle) || t == typeof(RectangleF);

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                var r = value is Rectangle rect ? new object[] { rect.X, rect.Y, rect.Width, rect.Height }
                    : new object[] { ((RectangleF)value).X, ((RectangleF)value).Y, ((RectangleF)value).Width, ((RectangleF)value).Height };
                writer.WriteStartObject();
                var names = new[] { "X", "Y", "Width", "Height" };
                for (int i = 0; i < 4; i++)
                {
                    writer.WritePropertyName(names[i]);
                    writer.WriteValue(r[i]);
                }
                writer.WriteEndObject();
            }

            public override object ReadJson(JsonReader reader, Type t, object existing, JsonSerializer serializer)
            {
                var o = JObject.Load(reader);
                // Keys match in any case and a missing key gives 0; Rectangle truncates, so 10.7
                // becomes 10.
                float v(string k) => o.GetValue(k, StringComparison.OrdinalIgnoreCase)?.Value<float>() ?? 0;
                if (t == typeof(Rectangle))
                    return new Rectangle((int)v("X"), (int)v("Y"), (int)v("Width"), (int)v("Height"));
                return new RectangleF(v("X"), v("Y"), v("Width"), v("Height"));
            }
        }
    }
}
