// Stand-in for Unity's UnityEngine.TextMesh (engine not available here).
namespace UnityEngine
{
    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
        public float characterSize { get; set; } = 1f;
    }
}
