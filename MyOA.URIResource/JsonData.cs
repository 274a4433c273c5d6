using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

namespace MyOA.URIResource
{
    public enum JsonType
    {
        None,
        Object,
        Array,
        String,
        Int,
        Long,
        Double,
        Boolean,
        JsonObject = Object
    }

    /// <summary>
    /// A JSON value: object, array or leaf. A missing key throws, so callers test inst_object.ContainsKey first;
    /// a JSON null is held as a null reference. Reading and writing text is handed to Newtonsoft.Json.
    /// </summary>
    public class JsonData : IEnumerable
    {
        public IDictionary<string, JsonData> inst_object;
        private IList<JsonData> inst_array;
        private object inst_value;
        private JsonType type;

        public JsonData() { }

        public JsonData(JsonType type)
        {
            SetType(type);
        }

        private JsonData(JsonType type, object value)
        {
            this.type = type;
            inst_value = value;
        }

        public static JsonData Empty => new JsonData(JsonType.Object);

        public bool IsObject => type == JsonType.Object;

        public int Count => type == JsonType.Array ? inst_array.Count : type == JsonType.Object ? inst_object.Count : 0;

        /// <summary>
        /// The same type keeps the existing container. A change makes a new empty one; old contents
        /// stay in their field but are no longer counted, indexed, enumerated or written.
        /// </summary>
        private void SetType(JsonType t)
        {
            if (type == t) return;
            type = t;
            if (t == JsonType.Object) inst_object = new Dictionary<string, JsonData>();
            if (t == JsonType.Array) inst_array = new List<JsonData>();
        }

        public JsonData this[string key]
        {
            get
            {
                if (type != JsonType.Object) throw new InvalidOperationException("The JsonData instance is not an object");
                return inst_object[key];
            }
            set
            {
                // Turns an array or leaf into an empty object before adding the key.
                SetType(JsonType.Object);
                inst_object[key] = value;
            }
        }

        public JsonData this[int index]
        {
            get
            {
                if (type != JsonType.Array) throw new InvalidOperationException("The JsonData instance is not an array");
                return inst_array[index];
            }
            set
            {
                SetType(JsonType.Array);
                // Only replaces existing items: an index at or past Count throws
                // ArgumentOutOfRangeException, so grow the array with Add.
                inst_array[index] = value;
            }
        }

        public int Add(JsonData value)
        {
            SetType(JsonType.Array);
            inst_array.Add(value);
            // Index of the new item: the third Add returns 2.
            return inst_array.Count - 1;
        }

        public IEnumerator GetEnumerator()
        {
            // Objects enumerate their values only, not the keys; JSON nulls come out as null.
            if (type == JsonType.Object) return inst_object.Values.GetEnumerator();
            if (type == JsonType.Array) return inst_array.GetEnumerator();
            // Leaves and None enumerate nothing.
            return new JsonData[0].GetEnumerator();
        }

        public static implicit operator JsonData(string value) => new JsonData(JsonType.String, value);
        public static implicit operator JsonData(int value) => new JsonData(JsonType.Int, value);
        public static implicit operator JsonData(long value) => new JsonData(JsonType.Long, value);
        public static implicit operator JsonData(double value) => new JsonData(JsonType.Double, value);
        public static implicit operator JsonData(bool value) => new JsonData(JsonType.Boolean, value);

        public string ToJson()
        {
            using (var sw = new StringWriter(CultureInfo.InvariantCulture))
            {
                using (var writer = new JsonTextWriter(sw))
                {
                    Write(writer, this);
                }
                return sw.ToString();
            }
        }

        private static void Write(JsonWriter writer, JsonData data)
        {
            // A null reference (JSON null) and an untyped instance both write null.
            if (data == null || data.type == JsonType.None)
            {
                writer.WriteNull();
                return;
            }
            switch (data.type)
            {
                case JsonType.Object:
                    writer.WriteStartObject();
                    foreach (var pair in data.inst_object)
                    {
                        writer.WritePropertyName(pair.Key);
                        Write(writer, pair.Value);
                    }
                    writer.WriteEndObject();
                    break;
                case JsonType.Array:
                    writer.WriteStartArray();
                    foreach (var item in data.inst_array)
                        Write(writer, item);
                    writer.WriteEndArray();
                    break;
                default:
                    // WriteValue(object) writes by runtime type: int, long, double, bool or
                    // string.
                    writer.WriteValue(data.inst_value);
                    break;
            }
        }

        /// <summary>
        /// Expects the reader on the value's first token and leaves it on the last one (the leaf,
        /// EndObject or EndArray), so the caller's next Read moves past the value.
        /// </summary>
        internal static JsonData Read(JsonReader reader)
        {
            switch (reader.TokenType)
            {
                case JsonToken.StartObject:
                    var obj = new JsonData(JsonType.Object);
                    while (reader.Read() && reader.TokenType != JsonToken.EndObject)
                    {
                        var key = (string)reader.Value;
                        // Steps from the property name onto its value; a repeated key keeps the
                        // last value.
                        reader.Read();
                        obj.inst_object[key] = Read(reader);
                    }
                    return obj;
                case JsonToken.StartArray:
                    var arr = new JsonData(JsonType.Array);
                    while (reader.Read() && reader.TokenType != JsonToken.EndArray)
                        arr.inst_array.Add(Read(reader));
                    return arr;
                case JsonToken.Integer:
                    var l = Convert.ToInt64(reader.Value, CultureInfo.InvariantCulture);
                    // A value that fits in int gives Int, otherwise Long: 3000000000 becomes Long.
                    return l >= int.MinValue && l <= int.MaxValue ? (JsonData)(int)l : l;
                case JsonToken.Float:
                    return Convert.ToDouble(reader.Value, CultureInfo.InvariantCulture);
                case JsonToken.Boolean:
                    return (bool)reader.Value;
                case JsonToken.String:
                // ToObject turns date parsing off, so Date only comes from readers set up
                // otherwise.
                case JsonToken.Date:
                    return Convert.ToString(reader.Value, CultureInfo.InvariantCulture);
                case JsonToken.Null:
                case JsonToken.Undefined:
                    return null;
                default:
                    throw new JsonReaderException("Unexpected token " + reader.TokenType);
            }
        }

        public override string ToString()
        {
            switch (type)
            {
                case JsonType.Object:
                case JsonType.Array:
                    return ToJson();
                case JsonType.Double:
                    // Invariant culture, so 0.5 is "0.5" in every locale.
                    return ((double)inst_value).ToString(CultureInfo.InvariantCulture);
                case JsonType.None:
                    return string.Empty;
                default:
                    // Strings come without quotes; bool gives "True" or "False", which bool.Parse
                    // accepts back.
                    return Convert.ToString(inst_value, CultureInfo.InvariantCulture);
            }
        }
    }
}
