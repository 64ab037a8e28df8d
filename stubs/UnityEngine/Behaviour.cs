// Stand-in for Unity's UnityEngine.Behaviour (engine not available here).
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        public bool enabled
        {
            get => m_enabled;
            set { if (m_enabled == value) return; m_enabled = value; if (m_gameObject != null) EngineLoop.RefreshActive(m_gameObject, false); }
        }
    }
}
