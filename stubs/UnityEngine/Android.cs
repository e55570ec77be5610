// Stand-in for Unity's UnityEngine.AndroidJavaObject and AndroidJavaClass: plain, calls do nothing; an object field read from them is made once and kept.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class AndroidJavaObject : IDisposable
    {
        readonly Dictionary<string, object> m_Fields = new Dictionary<string, object>();

        public AndroidJavaObject(string className, params object[] args)
        {
        }

        public void Call(string methodName, params object[] args)
        {
        }

        public FieldType Get<FieldType>(string fieldName)
        {
            object v;
            if (m_Fields.TryGetValue(fieldName, out v) && v is FieldType t)
                return t;
            return Make<FieldType>(fieldName);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return Get<FieldType>(fieldName);
        }

        T Make<T>(string name)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                AndroidJavaObject o = new AndroidJavaObject(name);
                m_Fields[name] = o;
                return (T)(object)o;
            }
            // A string field reads as empty and other non-object fields as their default here;
            // Unity reads the Java object's real value.
            if (typeof(T) == typeof(string))
                return (T)(object)string.Empty;
            return default(T);
        }

        public void Dispose()
        {
        }
    }

    public partial class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
