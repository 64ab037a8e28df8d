// Stand-in for Unity's UnityEngine.SpringJoint (engine not available here): holds settings, no simulation.
namespace UnityEngine
{
    public class SpringJoint : Joint
    {
    }
}
