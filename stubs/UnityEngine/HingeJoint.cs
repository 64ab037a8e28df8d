// Stand-in for Unity's UnityEngine.HingeJoint (engine not available here): holds settings, no simulation.
namespace UnityEngine
{
    public class HingeJoint : Joint
    {
        public JointSpring spring { get; set; }
        public JointLimits limits { get; set; }
        public bool useSpring { get; set; }
        public bool useLimits { get; set; }
        public float angle => 0f;
    }
}
