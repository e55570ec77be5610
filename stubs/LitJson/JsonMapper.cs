// Stand-in for LitJson's JsonMapper: reads JSON text into JsonData and maps objects to and from JSON text, through Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Numerics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LitJson
{
    public delegate TValue ImporterFunc<TJson, TValue>(TJson input);

    public class JsonMapper
    {
        // Custom importers by target type, then by the type of the JSON value they take.
        private static readonly Dictionary<Type, Dictionary<Type, Func<object, object>>> importers =
            new Dictionary<Type, Dictionary<Type, Func<object, object>>>();

        private static readonly JsonSerializerSettings writeSettings = new JsonSerializerSettings
        {
            StringEscapeHandling = StringEscapeHandling.EscapeNonAscii,
            ReferenceLoopHandling = ReferenceLoopHandling.Error,
            Formatting = Formatting.None
        };

        private static readonly JsonSerializerSettings readSettings = new JsonSerializerSettings
        {
            DateParseHandling = DateParseHandling.None,
            FloatParseHandling = FloatParseHandling.Double,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            MissingMemberHandling = MissingMemberHandling.Ignore,
            Converters = new List<JsonConverter> { new ImporterConverter() }
        };

        public static JsonData ToObject(string json)
        {
            try
            {
                using (JsonTextReader reader = new JsonTextReader(new StringReader(json)))
                {
                    reader.DateParseHandling = DateParseHandling.None;
                    reader.FloatParseHandling = FloatParseHandling.Double;
                    if (!ReadToken(reader))
                    {
                        throw new JsonException("Input doesn't contain a JSON value");
                    }
                    JsonData data = ReadValue(reader);
                    if (ReadToken(reader))
                    {
                        throw new JsonException("Unexpected text after the JSON value at position " + reader.LinePosition);
                    }
                    return data;
                }
            }
            catch (JsonReaderException e)
            {
                throw new JsonException(e.Message, e);
            }
        }

        public static T ToObject<T>(string json)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(json, readSettings);
            }
            catch (Newtonsoft.Json.JsonException e)
            {
                throw new JsonException(e.Message, e);
            }
        }

        public static string ToJson(object obj)
        {
            try
            {
                return JsonConvert.SerializeObject(obj, writeSettings);
            }
            catch (Newtonsoft.Json.JsonException e)
            {
                throw new JsonException(e.Message, e);
            }
        }

        public static void RegisterImporter<TJson, TValue>(ImporterFunc<TJson, TValue> importer)
        {
            Dictionary<Type, Func<object, object>> byJsonType;
            if (!importers.TryGetValue(typeof(TValue), out byJsonType))
            {
                byJsonType = new Dictionary<Type, Func<object, object>>();
                importers[typeof(TValue)] = byJsonType;
            }
            byJsonType[typeof(TJson)] = input => importer((TJson)input);
        }

        private static bool ReadToken(JsonTextReader reader)
        {
            while (reader.Read())
            {
                if (reader.TokenType != JsonToken.Comment)
                {
                    return true;
                }
            }
            return false;
        }

        private static JsonData ReadValue(JsonTextReader reader)
        {
            switch (reader.TokenType)
            {
                case JsonToken.StartObject:
                {
                    JsonData obj = JsonData.NewObject();
                    while (true)
                    {
                        if (!ReadToken(reader))
                        {
                            throw new JsonException("Unexpected end of input inside an object");
                        }
                        if (reader.TokenType == JsonToken.EndObject)
                        {
                            return obj;
                        }
                        string key = (string)reader.Value;
                        if (!ReadToken(reader))
                        {
                            throw new JsonException("Unexpected end of input after key '" + key + "'");
                        }
                        obj.SetMember(key, ReadValue(reader));
                    }
                }
                case JsonToken.StartArray:
                {
                    JsonData array = JsonData.NewArray();
                    while (true)
                    {
                        if (!ReadToken(reader))
                        {
                            throw new JsonException("Unexpected end of input inside an array");
                        }
                        if (reader.TokenType == JsonToken.EndArray)
                        {
                            return array;
                        }
                        array.AddItem(ReadValue(reader));
                    }
                }
                case JsonToken.String:
                    return new JsonData((string)reader.Value);
                case JsonToken.Boolean:
                    return new JsonData((bool)reader.Value);
                case JsonToken.Float:
                    return new JsonData(Convert.ToDouble(reader.Value, CultureInfo.InvariantCulture));
                case JsonToken.Integer:
                    return NumberOf(reader.Value);
                case JsonToken.Null:
                case JsonToken.Undefined:
                    return null;
                default:
                    throw new JsonException("Unexpected token " + reader.TokenType + " at position " + reader.LinePosition);
            }
        }

        // Whole numbers are ints when they fit, then longs, as LitJson reads them.
        private static object WholeNumber(object value)
        {
            if (value is BigInteger)
            {
                return (double)(BigInteger)value;
            }
            long number = Convert.ToInt64(value, CultureInfo.InvariantCulture);
            if (number >= int.MinValue && number <= int.MaxValue)
            {
                return (int)number;
            }
            return number;
        }

        private static JsonData NumberOf(object value)
        {
            object number = WholeNumber(value);
            if (number is int)
            {
                return new JsonData((int)number);
            }
            if (number is long)
            {
                return new JsonData((long)number);
            }
            return new JsonData((double)number);
        }

        // Applies the importers given to RegisterImporter while ToObject<T> fills an object.
        private class ImporterConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                return importers.ContainsKey(objectType);
            }

            public override bool CanWrite
            {
                get { return false; }
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                object value = ScalarOf(reader);
                Func<object, object> importer;
                if (value != null && importers[objectType].TryGetValue(value.GetType(), out importer))
                {
                    return importer(value);
                }
                return JToken.Load(reader).ToObject(objectType);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }

            private static object ScalarOf(JsonReader reader)
            {
                switch (reader.TokenType)
                {
                    case JsonToken.Integer:
                        return WholeNumber(reader.Value);
                    case JsonToken.Float:
                        return Convert.ToDouble(reader.Value, CultureInfo.InvariantCulture);
                    case JsonToken.String:
                    case JsonToken.Boolean:
                        return reader.Value;
                    default:
                        return null;
                }
            }
        }
    }
}
