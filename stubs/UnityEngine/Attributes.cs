// Stand-in for Unity's UnityEngine attributes (SerializeField, HideInInspector, RequireComponent, ExecuteInEditMode...).
using System;

namespace UnityEngine
{
    public sealed partial class SerializeField : Attribute
    {
    }

    public sealed partial class HideInInspector : Attribute
    {
    }

    public sealed partial class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed partial class RequireComponent : Attribute
    {
        public Type m_Type0;

        /// <summary>
        /// One type only here; Unity also accepts two or three.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }
}

namespace UnityEngine.Serialization
{
}
