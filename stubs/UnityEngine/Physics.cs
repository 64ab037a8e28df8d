// Stand-in for Unity's UnityEngine.Physics (engine not available here): no scene geometry, so casts and overlaps find nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Physics
    {
        public const int IgnoreRaycastLayer = 4;
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        static readonly HashSet<(int, int)> s_ignoredColliders = new HashSet<(int, int)>();
        static readonly HashSet<(int, int)> s_ignoredLayers = new HashSet<(int, int)>();
        static (int, int) Pair(int a, int b) => a < b ? (a, b) : (b, a);

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
        {
            if (collider1 == null || collider2 == null) return;
            var p = Pair(collider1.GetInstanceID(), collider2.GetInstanceID());
            if (ignore) s_ignoredColliders.Add(p); else s_ignoredColliders.Remove(p);
        }
        public static void IgnoreCollision(Collider collider1, Collider collider2) => IgnoreCollision(collider1, collider2, true);
        public static bool GetIgnoreCollision(Collider collider1, Collider collider2)
            => collider1 != null && collider2 != null && s_ignoredColliders.Contains(Pair(collider1.GetInstanceID(), collider2.GetInstanceID()));
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            if (ignore) s_ignoredLayers.Add(Pair(layer1, layer2)); else s_ignoredLayers.Remove(Pair(layer1, layer2));
        }
        public static void IgnoreLayerCollision(int layer1, int layer2) => IgnoreLayerCollision(layer1, layer2, true);
        public static bool GetIgnoreLayerCollision(int layer1, int layer2) => s_ignoredLayers.Contains(Pair(layer1, layer2));

        public static bool Raycast(Vector3 origin, Vector3 direction) => false;
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => false;
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) => false;
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { hitInfo = default; return false; }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { hitInfo = default; return false; }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default; return false; }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction) { hitInfo = default; return false; }
        public static bool Raycast(Ray ray) => false;
        public static bool Raycast(Ray ray, float maxDistance) => false;
        public static bool Raycast(Ray ray, float maxDistance, int layerMask) => false;
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = default; return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = default; return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default; return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction) { hitInfo = default; return false; }

        public static RaycastHit[] RaycastAll(Ray ray) => new RaycastHit[0];
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) => new RaycastHit[0];
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) => new RaycastHit[0];
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) => new RaycastHit[0];
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) => new RaycastHit[0];

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { hitInfo = default; return false; }
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default; return false; }
        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance) { hitInfo = default; return false; }

        public static Collider[] OverlapSphere(Vector3 position, float radius) => new Collider[0];
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) => new Collider[0];
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask, QueryTriggerInteraction queryTriggerInteraction) => new Collider[0];
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents) => new Collider[0];
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation) => new Collider[0];
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask) => new Collider[0];
    }
}
