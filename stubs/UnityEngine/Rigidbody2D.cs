// Stand-in for Unity's UnityEngine.Rigidbody2D (engine not available here): keeps state, no simulation.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float gravityScale { get; set; } = 1f;
        public bool isKinematic { get; set; }
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        public float rotation { get => transform.eulerAngles.z; set => transform.rotation = Quaternion.Euler(0f, 0f, value); }
        public void MovePosition(Vector2 position) => this.position = position;
        public void MoveRotation(float angle) => rotation = angle;
    }
}
