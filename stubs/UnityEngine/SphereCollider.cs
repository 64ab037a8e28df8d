// Stand-in for Unity's UnityEngine.SphereCollider (engine not available here).
namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
    }
}
