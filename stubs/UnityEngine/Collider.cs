// Stand-in for Unity's UnityEngine.Collider (engine not available here): holds state, no collision detection.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
    }
}
