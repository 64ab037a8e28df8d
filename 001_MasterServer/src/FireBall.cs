/*
 * Every frame, spins its rigidbody with torque about world forward, scaled by deltaTime. It
 * destroys itself after m_LifeTime seconds.
 */
using UnityEngine;

public class FireBall : MonoBehaviour
{
    public float m_rotateSpeed;   /// 转动的速度
    public float m_LifeTime = 25;
    private Rigidbody m_rig;    /// 球刚体

    private void Start()
    {
        m_rig = GetComponent<Rigidbody>();

        Destroy(gameObject, m_LifeTime);

    }


	private void Update()
	{
        m_rig.AddTorque(Vector3.forward * m_rotateSpeed * Time.deltaTime, ForceMode.Acceleration);

    }
}
