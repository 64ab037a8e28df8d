// Stand-in for Unity's UnityEngine.CharacterJoint (engine not available here): holds settings, no simulation.
namespace UnityEngine
{
    public class CharacterJoint : Joint
    {
        public SoftJointLimit lowTwistLimit { get; set; } = new SoftJointLimit { limit = -20f };
        public SoftJointLimit highTwistLimit { get; set; } = new SoftJointLimit { limit = 70f };
        public SoftJointLimit swing1Limit { get; set; } = new SoftJointLimit { limit = 40f };
        public SoftJointLimit swing2Limit { get; set; } = new SoftJointLimit { limit = 40f };
    }
}
