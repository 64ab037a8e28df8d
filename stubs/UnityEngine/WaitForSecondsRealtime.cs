// Stand-in for Unity's UnityEngine.WaitForSecondsRealtime (engine not available here).
namespace UnityEngine
{
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float m_until = -1f;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (m_until < 0f) m_until = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup < m_until) return true;
                m_until = -1f;
                return false;
            }
        }
    }
}
