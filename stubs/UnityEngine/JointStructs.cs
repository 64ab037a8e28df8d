// Stand-in for Unity's joint setting structs: SoftJointLimit, SoftJointLimitSpring, JointDrive, JointSpring, JointLimits (engine not available here).
namespace UnityEngine
{
    public struct SoftJointLimit
    {
        public float limit { get; set; }
    }
}
