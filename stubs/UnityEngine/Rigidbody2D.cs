// Stand-in for Unity's UnityEngine.Rigidbody2D (engine not available here): keeps state, no simulation.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        public void MovePosition(Vector2 position) => this.position = position;
    }
}
