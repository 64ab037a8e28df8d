// Stand-in for Unity's UnityEngine.TextMesh (engine not available here).
namespace UnityEngine
{
    public class TextMesh : Component
    {
        public string text { get; set; } = "";
    }
}
