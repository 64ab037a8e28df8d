// Stand-in for Unity's UnityEngine.SpringJoint (engine not available here): holds settings, no simulation.
namespace UnityEngine
{
    public class SpringJoint : Joint
    {
        public float spring { get; set; } = 10f;
        public float damper { get; set; } = 0.2f;
        public float minDistance { get; set; }
        public float maxDistance { get; set; }
    }
}
