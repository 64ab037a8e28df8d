// Stand-in for Unity's UnityEngine.Joint (engine not available here): holds settings, no simulation.
namespace UnityEngine
{
    public class Joint : Component
    {
        public Rigidbody connectedBody { get; set; }
        public Vector3 anchor { get; set; }
        public float breakForce { get; set; } = Mathf.Infinity;
    }
}
