// Stand-in for Unity's UnityEngine.Physics (engine not available here): no scene geometry, so casts and overlaps find nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Physics
    {
        static readonly HashSet<(int, int)> s_ignoredColliders = new HashSet<(int, int)>();
        static (int, int) Pair(int a, int b) => a < b ? (a, b) : (b, a);

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
        {
            if (collider1 == null || collider2 == null) return;
            var p = Pair(collider1.GetInstanceID(), collider2.GetInstanceID());
            if (ignore) s_ignoredColliders.Add(p); else s_ignoredColliders.Remove(p);
        }
        public static void IgnoreCollision(Collider collider1, Collider collider2) => IgnoreCollision(collider1, collider2, true);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { hitInfo = default; return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = default; return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default; return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction) { hitInfo = default; return false; }

        public static Collider[] OverlapSphere(Vector3 position, float radius) => new Collider[0];
    }
}
