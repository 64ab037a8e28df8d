// Stand-in for Unity's UnityEngine.ParticleCollisionEvent (engine not available here).
namespace UnityEngine
{
    public struct ParticleCollisionEvent
    {
    }
}
