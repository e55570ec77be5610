// Stand-in for Unity's coroutine yield instructions (Coroutine, WaitForSeconds, WaitForEndOfFrame, AsyncOperation...), understood by the engine loop.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class YieldInstruction
    {
    }

    public sealed partial class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal string m_MethodName;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal Engine.WaitKind m_WaitKind;
        internal object m_WaitFor;
        internal double m_ResumeTime;
        internal int m_YieldStep;

        internal Coroutine()
        {
        }
    }

    public sealed partial class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed partial class WaitForEndOfFrame : YieldInstruction
    {
    }

    public partial class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// True from the start here, so yielding it waits one frame; Unity's turns true when the
        /// work ends.
        /// </summary>
        public bool isDone { get; internal set; } = true;
    }
}
