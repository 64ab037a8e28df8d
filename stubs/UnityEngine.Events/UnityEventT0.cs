// Stand-in for UnityEngine.Events.UnityEvent<T0> (Unity engine): a plain list of one-argument listeners, called in order by Invoke.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> m_calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { m_calls.Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in m_calls.ToArray()) call(arg0);
        }
    }
}
