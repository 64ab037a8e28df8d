// Stand-in for Unity's UnityEngine.HingeJoint (engine not available here): no simulation.
namespace UnityEngine
{
    public class HingeJoint : Joint
    {
    }
}
