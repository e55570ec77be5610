// Stand-in for Unity's UnityEngine.AndroidJavaObject and AndroidJavaClass: plain, fields set on them are kept and returned.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class AndroidJavaObject : IDisposable
    {
        readonly Dictionary<string, object> m_Fields = new Dictionary<string, object>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        internal string className { get; private set; }

        internal string lastCalledMethod { get; private set; }

        public void Call(string methodName, params object[] args)
        {
            lastCalledMethod = methodName;
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            lastCalledMethod = methodName;
            return Make<ReturnType>(methodName);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            lastCalledMethod = methodName;
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            lastCalledMethod = methodName;
            return Make<ReturnType>(methodName);
        }

        public FieldType Get<FieldType>(string fieldName)
        {
            object v;
            if (m_Fields.TryGetValue(fieldName, out v) && v is FieldType t)
                return t;
            return Make<FieldType>(fieldName);
        }

        public void Set<FieldType>(string fieldName, FieldType val)
        {
            m_Fields[fieldName] = val;
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return Get<FieldType>(fieldName);
        }

        public void SetStatic<FieldType>(string fieldName, FieldType val)
        {
            Set(fieldName, val);
        }

        T Make<T>(string name)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                AndroidJavaObject o = new AndroidJavaObject(name);
                m_Fields[name] = o;
                return (T)(object)o;
            }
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
