/*
 * Spins the rigidbody about world Z using torque scaled by m_RotateForce.
 */
using UnityEngine;

public class Obj_26 : MonoBehaviour
{
    public float m_RotateForce;
    private Rigidbody m_rig;

    void Start()
    {
        m_rig = GetComponent<Rigidbody>();
        // Raising the angular velocity cap lets the spin keep building.
        m_rig.maxAngularVelocity = 1000f;
    }
    void FixedUpdate()
    {
        m_rig.AddTorque(-Vector3.forward * m_RotateForce * Time.fixedDeltaTime);
    }
}
