// Stand-in for Unity's UnityEngine.Rigidbody (engine not available here): keeps state, applies forces to velocity, no simulation.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        Vector3 m_angularVelocity;
        float m_mass = 1f;

        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get => m_angularVelocity; set => m_angularVelocity = Vector3.ClampMagnitude(value, maxAngularVelocity); }
        public float mass { get => m_mass; set => m_mass = value > 1e-7f ? value : 1e-7f; }
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public RigidbodyConstraints constraints { get; set; }
        public Vector3 centerOfMass { get; set; }
        public Vector3 worldCenterOfMass => transform.position + transform.rotation * centerOfMass;
        public float maxAngularVelocity { get; set; } = 7f;
        public CollisionDetectionMode collisionDetectionMode { get; set; }
        public Vector3 position { get => transform.position; set => transform.position = value; }

        public void MovePosition(Vector3 position) => this.position = position;

        Vector3 Change(Vector3 force, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: return force * Time.fixedDeltaTime / mass;
                case ForceMode.Acceleration: return force * Time.fixedDeltaTime;
                case ForceMode.Impulse: return force / mass;
                default: return force;
            }
        }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            // Velocity changes at once here, while Unity gathers added forces and applies them
            // during its next physics step.
            velocity += Change(force, mode);
        }
        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);

        // The mass stands in for the inertia tensor.
        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            if (isKinematic) return;
            angularVelocity = m_angularVelocity + Change(torque, mode);
        }
        public void AddTorque(Vector3 torque) => AddTorque(torque, ForceMode.Force);

        // Pushes away from the explosion (lowered by upwardsModifier), fading linearly to nothing at the radius.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            Vector3 dir = worldCenterOfMass - (explosionPosition - Vector3.up * upwardsModifier);
            float dist = Vector3.Distance(worldCenterOfMass, explosionPosition);
            if (explosionRadius > 0f && dist > explosionRadius) return;
            float scale = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
            AddForce(dir.normalized * explosionForce * scale, mode);
        }
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
            => AddExplosionForce(explosionForce, explosionPosition, explosionRadius, upwardsModifier, ForceMode.Force);
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
            => AddExplosionForce(explosionForce, explosionPosition, explosionRadius, 0f, ForceMode.Force);
    }
}
