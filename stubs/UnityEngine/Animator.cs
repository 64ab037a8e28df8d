// Stand-in for Unity's UnityEngine.Animator (engine not available here): records the parameters and states it is given.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_params = new Dictionary<string, object>();

        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public string currentState { get; private set; } = "";

        public void SetTrigger(string name) => m_params[name] = true;
        public void ResetTrigger(string name) => m_params[name] = false;
        public void SetBool(string name, bool value) => m_params[name] = value;
        public bool GetBool(string name) => m_params.TryGetValue(name, out object v) && v is bool b && b;
        public void SetFloat(string name, float value) => m_params[name] = value;
        public float GetFloat(string name) => m_params.TryGetValue(name, out object v) && v is float f ? f : 0f;
        public void SetInteger(string name, int value) => m_params[name] = value;
        public int GetInteger(string name) => m_params.TryGetValue(name, out object v) && v is int i ? i : 0;
        public void Play(string stateName) => currentState = stateName;
        public void Play(string stateName, int layer) => currentState = stateName;
        public void Play(string stateName, int layer, float normalizedTime) => currentState = stateName;
        public void CrossFade(string stateName, float normalizedTransitionDuration) => currentState = stateName;
    }
}
