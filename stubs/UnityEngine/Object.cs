// Stand-in for Unity's UnityEngine.Object: instance ids, names, Unity's null semantics for destroyed objects, Instantiate and Destroy.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Object
    {
        static int s_NextInstanceID;

        int m_InstanceID;
        string m_Name = string.Empty;
        internal bool m_Destroyed;

        public Object()
        {
            // Instance IDs here count up from 1, while Unity gives objects created at run time
            // negative IDs.
            m_InstanceID = ++s_NextInstanceID;
        }

        internal bool m_Destroying;

        internal Object CloneShallow()
        {
            Object copy = (Object)MemberwiseClone();
            copy.m_InstanceID = ++s_NextInstanceID;
            copy.m_Destroyed = false;
            copy.m_Destroying = false;
            return copy;
        }

        public string name
        {
            get { return GetObjectName(); }
            set { SetObjectName(value); }
        }

        internal virtual string GetObjectName()
        {
            return m_Name;
        }

        internal virtual void SetObjectName(string value)
        {
            m_Name = value ?? string.Empty;
        }

        public int GetInstanceID()
        {
            return m_InstanceID;
        }

        public override int GetHashCode()
        {
            return m_InstanceID;
        }

        public override bool Equals(object other)
        {
            if (other == null)
                return m_Destroyed;
            Object o = other as Object;
            if ((object)o == null)
                return false;
            return this == o;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        static bool IsNullOrDestroyed(Object o)
        {
            return (object)o == null || o.m_Destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNullOrDestroyed(x);
            bool yNull = IsNullOrDestroyed(y);
            if (xNull || yNull)
                return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNullOrDestroyed(exists);
        }

        public static Object Instantiate(Object original)
        {
            return Engine.Instantiate(original, null, false, null, null);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Engine.Instantiate(original, null, false, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Engine.Instantiate(original, parent, false, null, null);
        }

        public static void Destroy(Object obj)
        {
            Engine.DestroyLater(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            Engine.DestroyLater(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine.DestroyNow(obj);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in Engine.FindObjects(typeof(T)))
                list.Add((T)o);
            return list.ToArray();
        }
    }
}
