// Stand-in for Unity's UnityEngine.LineRenderer (engine not available here): keeps its points, draws nothing.
namespace UnityEngine
{
    /// <summary>
    /// Of the widths only startWidth is kept; Unity's endWidth, widthMultiplier and GetPosition are
    /// absent.
    /// </summary>
    public class LineRenderer : Renderer
    {
        Vector3[] m_positions = { Vector3.zero, Vector3.forward };

        public float startWidth { get; set; } = 1f;
        public int positionCount
        {
            get => m_positions.Length;
            set { if (value < 0) value = 0; System.Array.Resize(ref m_positions, value); }
        }
        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= m_positions.Length) { Debug.LogError("LineRenderer.SetPosition index out of bounds!"); return; }
            m_positions[index] = position;
        }
    }
}
