// Stand-in for Unity's UnityEngine.Gizmos (engine not available here): draws nothing.
namespace UnityEngine
{
    public class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
