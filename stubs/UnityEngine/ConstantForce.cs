// Stand-in for Unity's UnityEngine.ConstantForce (engine not available here): holds settings, no simulation.
namespace UnityEngine
{
    public class ConstantForce : Behaviour
    {
    }
}
