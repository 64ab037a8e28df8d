// Stand-in for Unity's UnityEngine.Renderer (engine not available here): holds materials and state, draws nothing.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material m_material;

        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get; set; }
        // As in Unity, the first read gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (m_material == null) m_material = sharedMaterial != null ? new Material(sharedMaterial) : new Material();
                return m_material;
            }
            set { m_material = value; sharedMaterial = value; }
        }
        // A unit box at the transform, scaled by it.
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }
}
