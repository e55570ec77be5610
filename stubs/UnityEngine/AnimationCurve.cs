// Stand-in for Unity's UnityEngine.AnimationCurve and Keyframe: keys kept in time order, evaluated linearly between them.
using System;

namespace UnityEngine
{
    public partial struct Keyframe
    {
        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }

        public float time { get; set; }
        public float value { get; set; }
    }

    [Serializable]
    public partial class AnimationCurve
    {
        [SerializeField] Keyframe[] m_Keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            m_Keys = keys == null ? new Keyframe[0] : (Keyframe[])keys.Clone();
            Sort();
        }

        void Sort()
        {
            Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time));
        }

        public float Evaluate(float time)
        {
            if (m_Keys.Length == 0)
                return 0f;
            if (time <= m_Keys[0].time)
                return m_Keys[0].value;
            for (int i = 1; i < m_Keys.Length; i++)
            {
                Keyframe a = m_Keys[i - 1];
                Keyframe b = m_Keys[i];
                if (time <= b.time)
                {
                    float span = b.time - a.time;
                    // Straight lines between keys here; Unity interpolates with cubic Hermite
                    // curves built from each key's tangents, so eased curves give other values.
                    return span <= 0f ? b.value : Mathf.LerpUnclamped(a.value, b.value, (time - a.time) / span);
                }
            }
            return m_Keys[m_Keys.Length - 1].value;
        }
    }
}
