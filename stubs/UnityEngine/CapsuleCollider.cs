// Stand-in for Unity's UnityEngine.CapsuleCollider (engine not available here).
namespace UnityEngine
{
    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float height { get; set; } = 2f;
    }
}
