// Stand-in for Unity's UnityEngine.Coroutine (engine not available here): run by EngineLoop.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's opaque handle, it carries its run state: owner, method name, nested
    /// enumerator stack and wait.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Seconds, Fixed, EndOfFrame, Child }
        internal MonoBehaviour m_owner;
        internal string m_methodName;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal Wait m_wait;
        internal int m_waitFrame;
        internal float m_until;
        internal Coroutine m_child;
        internal bool m_done;
        internal Coroutine() { }
    }
}
