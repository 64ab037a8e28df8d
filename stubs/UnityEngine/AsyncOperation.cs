// Stand-in for Unity's UnityEngine.AsyncOperation (engine not available here): done at once.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        Action<AsyncOperation> m_completed;
        public bool isDone => true;
        public float progress => 1f;
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;
        public event Action<AsyncOperation> completed
        {
            add { m_completed += value; value?.Invoke(this); }
            remove { m_completed -= value; }
        }
    }
}
