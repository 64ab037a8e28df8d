// Stand-in for Unity's UnityEngine.SpriteRenderer (engine not available here).
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }
}
