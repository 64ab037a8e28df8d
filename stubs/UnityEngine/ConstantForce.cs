// Stand-in for Unity's UnityEngine.ConstantForce (engine not available here): holds settings, no simulation.
namespace UnityEngine
{
    public class ConstantForce : Behaviour
    {
        public Vector3 force { get; set; }
        public Vector3 relativeForce { get; set; }
        public Vector3 torque { get; set; }
        public Vector3 relativeTorque { get; set; }
    }
}
