// Stand-in for Unity's UnityEngine.ParticleCollisionEvent (engine not available here).
namespace UnityEngine
{
    public struct ParticleCollisionEvent
    {
        public Vector3 intersection { get; set; }
        public Vector3 normal { get; set; }
        public Vector3 velocity { get; set; }
        public Component colliderComponent { get; set; }
    }
}
