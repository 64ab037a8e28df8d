// Stand-in for Unity's UnityEngine.WaitForSeconds (engine not available here).
namespace UnityEngine
{
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
}
