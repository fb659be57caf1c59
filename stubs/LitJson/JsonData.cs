// Stand-in for LitJson.Solleren (the JSON library the game was built with): only the members
// the game calls. Parsing and writing are handed to Newtonsoft.Json; JsonData keeps the value
// tree with Int and Double apart, keys in insertion order, and JSON null as a null entry.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

namespace LitJson.Solleren
{
    public class JsonException : Exception
    {
        public JsonException(string message, Exception inner) : base(message, inner) { }
    }

    public class JsonData
    {
        enum Kind { None, Object, Array, String, Int, Long, Double, Boolean }

        Kind kind;
        object value;
        List<string> keys;
        Dictionary<string, JsonData> members;
        List<JsonData> items;

        public JsonData() { }
        public JsonData(int value) { kind = Kind.Int; this.value = value; }
        public JsonData(long value) { kind = Kind.Long; this.value = value; }
        public JsonData(double value) { kind = Kind.Double; this.value = value; }
        public JsonData(bool value) { kind = Kind.Boolean; this.value = value; }
        public JsonData(string value) { kind = Kind.String; this.value = value; }

        public bool IsObject { get { return kind == Kind.Object; } }
        public bool IsArray { get { return kind == Kind.Array; } }
        public bool IsString { get { return kind == Kind.String; } }
        public bool IsInt { get { return kind == Kind.Int; } }
        public bool IsLong { get { return kind == Kind.Long; } }
        public bool IsDouble { get { return kind == Kind.Double; } }
        public bool IsBoolean { get { return kind == Kind.Boolean; } }

        public int Count
        {
            // Count gives 0 for a JsonData that is neither an object nor an array in this stub,
            // whereas LitJson's Count throws InvalidOperationException there.
            get { return kind == Kind.Object ? keys.Count : kind == Kind.Array ? items.Count : 0; }
        }

        public JsonData this[string key]
        {
            get
            {
                if (kind != Kind.Object) throw new InvalidOperationException("JsonData is not an object");
                return members[key];
            }
            set
            {
                MakeObject();
                if (!members.ContainsKey(key)) keys.Add(key);
                members[key] = value;
            }
        }

        public JsonData this[int index]
        {
            get
            {
                if (kind == Kind.Object) return members[keys[index]];
                if (kind != Kind.Array) throw new InvalidOperationException("JsonData is not an array");
                return items[index];
            }
            set
            {
                if (kind == Kind.Object) members[keys[index]] = value;
                else { MakeArray(); items[index] = value; }
            }
        }

        public bool TryGetValue(string key, out JsonData data)
        {
            data = null;
            return kind == Kind.Object && members.TryGetValue(key, out data);
        }

        public bool ContainsKey(string key)
        {
            return kind == Kind.Object && members.ContainsKey(key);
        }

        public int Add(object item)
        {
            MakeArray();
            items.Add(Wrap(item));
            return items.Count - 1;
        }

        public void Clear()
        {
            if (kind == Kind.Object) { keys.Clear(); members.Clear(); }
            else if (kind == Kind.Array) items.Clear();
        }

        void MakeObject()
        {
            if (kind == Kind.Object) return;
            if (kind != Kind.None) throw new InvalidOperationException("JsonData is not an object");
            kind = Kind.Object;
            keys = new List<string>();
            members = new Dictionary<string, JsonData>();
        }

        void MakeArray()
        {
            if (kind == Kind.Array) return;
            if (kind != Kind.None) throw new InvalidOperationException("JsonData is not an array");
            kind = Kind.Array;
            items = new List<JsonData>();
        }

        static JsonData Wrap(object item)
        {
            if (item == null) return null;
            var data = item as JsonData;
            if (data != null) return data;
            if (item is int) return new JsonData((int)item);
            if (item is long) return new JsonData((long)item);
            if (item is double) return new JsonData((double)item);
            // A float is stored as a Double in this stub, whereas LitJson's JsonData cannot wrap a
            // float and throws ArgumentException.
            if (item is float) return new JsonData((double)(float)item);
            if (item is bool) return new JsonData((bool)item);
            if (item is string) return new JsonData((string)item);
            throw new ArgumentException("JsonData cannot hold a " + item.GetType().Name);
        }

        public string ToJson()
        {
            if (kind == Kind.None) return string.Empty;
            var text = new StringWriter(CultureInfo.InvariantCulture);
            using (var writer = new JsonTextWriter(text))
            {
                Write(this, writer);
            }
            return text.ToString();
        }

        static void Write(JsonData data, JsonWriter writer)
        {
            if (data == null || data.kind == Kind.None) { writer.WriteNull(); return; }
            switch (data.kind)
            {
                case Kind.Object:
                    writer.WriteStartObject();
                    foreach (var key in data.keys)
                    {
                        writer.WritePropertyName(key);
                        Write(data.members[key], writer);
                    }
                    writer.WriteEndObject();
                    break;
                case Kind.Array:
                    writer.WriteStartArray();
                    foreach (var item in data.items) Write(item, writer);
                    writer.WriteEndArray();
                    break;
                default:
                    writer.WriteValue(data.value);
                    break;
            }
        }

        public override string ToString()
        {
            switch (kind)
            {
                // Objects and arrays print as their JSON text in this stub, whereas LitJson's
                // ToString gives only a fixed label for them.
                case Kind.Object:
                case Kind.Array:
                    return ToJson();
                case Kind.None:
                    return string.Empty;
                case Kind.Boolean:
                    return (bool)value ? "True" : "False";
                default:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        internal static JsonData Read(JsonReader reader)
        {
            switch (reader.TokenType)
            {
                case JsonToken.StartObject:
                    var obj = new JsonData();
                    obj.MakeObject();
                    while (reader.Read() && reader.TokenType != JsonToken.EndObject)
                    {
                        var key = (string)reader.Value;
                        reader.Read();
                        obj[key] = Read(reader);
                    }
                    return obj;
                case JsonToken.StartArray:
                    var array = new JsonData();
                    array.MakeArray();
                    while (reader.Read() && reader.TokenType != JsonToken.EndArray)
                    {
                        array.items.Add(Read(reader));
                    }
                    return array;
                case JsonToken.Integer:
                    var number = Convert.ToInt64(reader.Value, CultureInfo.InvariantCulture);
                    return number >= int.MinValue && number <= int.MaxValue ? new JsonData((int)number) : new JsonData(number);
                case JsonToken.Float:
                    return new JsonData(Convert.ToDouble(reader.Value, CultureInfo.InvariantCulture));
                case JsonToken.String:
                    return new JsonData((string)reader.Value);
                case JsonToken.Boolean:
                    return new JsonData((bool)reader.Value);
                case JsonToken.Null:
                    return null;
                default:
                    throw new JsonException("Unexpected token " + reader.TokenType, null);
            }
        }

        internal object ToNumber()
        {
            return kind == Kind.Int || kind == Kind.Long || kind == Kind.Double ? value : null;
        }

        public static implicit operator JsonData(int data) { return new JsonData(data); }
        public static implicit operator JsonData(long data) { return new JsonData(data); }
        public static implicit operator JsonData(double data) { return new JsonData(data); }
        public static implicit operator JsonData(bool data) { return new JsonData(data); }
        public static implicit operator JsonData(string data) { return data == null ? null : new JsonData(data); }

        /// <summary>
        /// The numeric casts here accept any of Int, Long or Double and give 0 for a null JsonData,
        /// whereas LitJson accepts only the matching kind and throws InvalidCastException
        /// otherwise.
        /// </summary>
        public static explicit operator int(JsonData data) { return data == null ? 0 : Convert.ToInt32(data.Number(), CultureInfo.InvariantCulture); }
        public static explicit operator long(JsonData data) { return data == null ? 0 : Convert.ToInt64(data.Number(), CultureInfo.InvariantCulture); }
        public static explicit operator double(JsonData data) { return data == null ? 0 : Convert.ToDouble(data.Number(), CultureInfo.InvariantCulture); }
        public static explicit operator float(JsonData data) { return (float)(double)data; }
        public static explicit operator bool(JsonData data) { return data != null && data.Boolean(); }
        public static explicit operator int?(JsonData data) { return data == null ? (int?)null : (int)data; }
        public static explicit operator long?(JsonData data) { return data == null ? (long?)null : (long)data; }
        public static explicit operator double?(JsonData data) { return data == null ? (double?)null : (double)data; }
        public static explicit operator bool?(JsonData data) { return data == null ? (bool?)null : (bool)data; }
        /// <summary>
        /// Casting a non-string to string gives its ToString text in this stub, whereas LitJson
        /// throws InvalidCastException.
        /// </summary>
        public static explicit operator string(JsonData data) { return data == null ? null : data.kind == Kind.String ? (string)data.value : data.ToString(); }

        object Number()
        {
            var number = ToNumber();
            if (number == null) throw new InvalidCastException("JsonData " + kind + " is not a number");
            return number;
        }

        bool Boolean()
        {
            if (kind != Kind.Boolean) throw new InvalidCastException("JsonData " + kind + " is not a boolean");
            return (bool)value;
        }
    }

    public static class JsonMapper
    {
        static readonly Dictionary<Type, Func<object, object>> importers = new Dictionary<Type, Func<object, object>>();

        public static void RegisterImporter<TJson, TValue>(Func<TJson, TValue> importer)
        {
            // Importers here are keyed by the target type alone, so a later registration for the
            // same target replaces an earlier one whatever its source type, whereas LitJson keys
            // them by source and target type together.
            importers[typeof(TValue)] = input => importer((TJson)Convert.ChangeType(input, typeof(TJson), CultureInfo.InvariantCulture));
        }

        public static JsonData ToObject(string json)
        {
            try
            {
                using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
                {
                    if (!reader.Read()) throw new JsonException("No JSON text", null);
                    var data = JsonData.Read(reader);
                    if (reader.Read()) throw new JsonException("Text after the JSON value", null);
                    return data;
                }
            }
            catch (JsonReaderException e)
            {
                throw new JsonException(e.Message, e);
            }
        }

        // Fills the list types the game asks for (List<int>, List<int?>, List<double>, List<double?>, List<string>).
        public static T ToObject<T>(string json)
        {
            var data = ToObject(json);
            if (data == null) return default(T);
            if (!data.IsArray) throw new JsonException("Expected an array for " + typeof(T).Name, null);
            var list = (System.Collections.IList)Activator.CreateInstance(typeof(T));
            var itemType = typeof(T).GetGenericArguments()[0];
            for (var i = 0; i < data.Count; i++)
            {
                list.Add(Import(data[i], itemType));
            }
            return (T)list;
        }

        static object Import(JsonData item, Type type)
        {
            if (item == null) return null;
            if (item.IsString) return (string)item;
            var number = item.ToNumber();
            if (number == null) throw new JsonException("Cannot import " + item.ToJson() + " as " + type.Name, null);
            if (number.GetType() == type || Nullable.GetUnderlyingType(type) == number.GetType()) return number;
            Func<object, object> importer;
            if (importers.TryGetValue(type, out importer)) return importer(number);
            throw new JsonException("No importer from " + number.GetType().Name + " to " + type.Name, null);
        }
    }
}
