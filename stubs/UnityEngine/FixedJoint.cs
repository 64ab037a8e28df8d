// Stand-in for Unity's UnityEngine.FixedJoint (engine not available here).
namespace UnityEngine
{
    public class FixedJoint : Joint
    {
    }
}
