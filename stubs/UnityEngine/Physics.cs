// Stand-in for Unity's UnityEngine.Physics (engine not available here): no scene geometry, so casts and overlaps find nothing and there is no collision to ignore.
namespace UnityEngine
{
    public class Physics
    {
        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore) { } // no simulation: no pair to keep apart
        public static void IgnoreCollision(Collider collider1, Collider collider2) => IgnoreCollision(collider1, collider2, true);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { hitInfo = default; return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = default; return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default; return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction) { hitInfo = default; return false; }

        public static Collider[] OverlapSphere(Vector3 position, float radius) => new Collider[0];
    }
}
