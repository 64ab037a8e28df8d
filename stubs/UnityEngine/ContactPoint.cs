// Stand-in for Unity's UnityEngine.ContactPoint (engine not available here).
namespace UnityEngine
{
    public struct ContactPoint
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public Collider otherCollider { get; set; }
    }
}
