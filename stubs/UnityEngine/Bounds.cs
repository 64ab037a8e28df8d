// Stand-in for Unity's UnityEngine.Bounds (engine not available here).
namespace UnityEngine
{
    /// <summary>
    /// Keeps only center and extents; Unity's Contains, Encapsulate, Intersects and other members
    /// are absent.
    /// </summary>
    public struct Bounds
    {
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

        public Vector3 center { get; set; }
        public Vector3 extents { get; set; }
        public Vector3 min { get => center - extents; set => SetMinMax(value, max); }
        public Vector3 max { get => center + extents; set => SetMinMax(min, value); }

        public void SetMinMax(Vector3 min, Vector3 max) { extents = (max - min) * 0.5f; center = min + extents; }
        public override string ToString() => "Center: " + center + ", Extents: " + extents;
    }
}
