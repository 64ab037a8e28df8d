// Stand-in for UnityEngine.UI.GridLayoutGroup (Unity UI package): a plain holder of the cell size and spacing (Unity's defaults); nothing is laid out.
namespace UnityEngine.UI
{
    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);

        public Vector2 spacing { get; set; } = Vector2.zero;
    }
}
