// Stand-in for Unity's UnityEngine.Ray (engine not available here).
namespace UnityEngine
{
    public struct Ray
    {
        Vector3 m_Direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; m_Direction = direction.normalized; }

        public Vector3 origin { get; set; }
        public override string ToString() => "Origin: " + origin + ", Dir: " + m_Direction;
    }
}
