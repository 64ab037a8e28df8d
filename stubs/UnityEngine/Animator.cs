// Stand-in for Unity's UnityEngine.Animator (engine not available here): records the parameters and states it is given.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_params = new Dictionary<string, object>();

        public void SetTrigger(string name) => m_params[name] = true;
    }
}
