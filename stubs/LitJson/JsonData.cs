// Stand-in for LitJson's JsonData: one parsed JSON value (object, array, string, int, long, double or bool), read as LitJson reads it.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace LitJson
{
    /// <summary>
    /// Unlike LitJson's JsonData, which has public constructors, settable indexers and explicit
    /// casts to string, int, long, double and bool, this stub is built only through internal
    /// members, can only be read, and gives up a scalar only through ToString.
    /// </summary>
    public class JsonData
    {
        private enum Kind
        {
            Object,
            Array,
            String,
            Int,
            Long,
            Double,
            Boolean
        }

        private readonly Kind kind;
        private readonly object scalar;
        private readonly List<JsonData> items;
        private readonly Dictionary<string, JsonData> members;
        private readonly List<string> keys;

        private JsonData(Kind kind, object scalar)
        {
            this.kind = kind;
            this.scalar = scalar;
            if (kind == Kind.Array)
            {
                items = new List<JsonData>();
            }
            else if (kind == Kind.Object)
            {
                members = new Dictionary<string, JsonData>();
                keys = new List<string>();
            }
        }

        internal static JsonData NewObject()
        {
            return new JsonData(Kind.Object, null);
        }

        internal static JsonData NewArray()
        {
            return new JsonData(Kind.Array, null);
        }

        internal JsonData(string value) : this(Kind.String, value)
        {
        }

        internal JsonData(int value) : this(Kind.Int, value)
        {
        }

        internal JsonData(long value) : this(Kind.Long, value)
        {
        }

        internal JsonData(double value) : this(Kind.Double, value)
        {
        }

        internal JsonData(bool value) : this(Kind.Boolean, value)
        {
        }

        internal void AddItem(JsonData item)
        {
            items.Add(item);
        }

        // A repeated key keeps its first place and takes the last value, as LitJson's reader does.
        internal void SetMember(string key, JsonData value)
        {
            if (!members.ContainsKey(key))
            {
                keys.Add(key);
            }
            members[key] = value;
        }

        /// <summary>
        /// Of LitJson's type checks only IsArray and IsInt exist here; IsObject, IsString, IsLong,
        /// IsDouble and IsBoolean are absent.
        /// </summary>
        public bool IsArray
        {
            get { return kind == Kind.Array; }
        }

        public bool IsInt
        {
            get { return kind == Kind.Int; }
        }

        public int Count
        {
            get
            {
                if (kind == Kind.Array)
                {
                    return items.Count;
                }
                if (kind == Kind.Object)
                {
                    return keys.Count;
                }
                throw new InvalidOperationException("Instance of JsonData is not a collection");
            }
        }

        public ICollection<string> Keys
        {
            get
            {
                EnsureObject();
                return keys.AsReadOnly();
            }
        }

        // A missing key throws KeyNotFoundException, as in LitJson.
        public JsonData this[string prop_name]
        {
            get
            {
                EnsureObject();
                return members[prop_name];
            }
        }

        // On an object this is the value at that position, in the order the keys were read.
        public JsonData this[int index]
        {
            get
            {
                if (kind == Kind.Array)
                {
                    return items[index];
                }
                if (kind == Kind.Object)
                {
                    return members[keys[index]];
                }
                throw new InvalidOperationException("Instance of JsonData is not a list");
            }
        }

        public override string ToString()
        {
            switch (kind)
            {
                case Kind.Array:
                    return "JsonData array";
                case Kind.Object:
                    return "JsonData object";
                case Kind.String:
                    return (string)scalar;
                case Kind.Double:
                    return ((double)scalar).ToString(CultureInfo.InvariantCulture);
                case Kind.Int:
                    return ((int)scalar).ToString(CultureInfo.InvariantCulture);
                case Kind.Long:
                    return ((long)scalar).ToString(CultureInfo.InvariantCulture);
                default:
                    return ((bool)scalar).ToString();
            }
        }

        private void EnsureObject()
        {
            if (kind != Kind.Object)
            {
                throw new InvalidOperationException("Instance of JsonData is not a dictionary");
            }
        }
    }
}
