/*
 * Flies a missile that turns to face its velocity every physics step and accelerates toward
 * m_SpeedMax in the XY plane. It destroys itself on its first collision.
 */
using UnityEngine;

public class Missile : BulletBase
{

    public float m_FirstVelocity = 200f;//初速度

    public override void Awake()
    {
        base.Awake();
        // Set in Awake, but the first FixedUpdate replaces it with the speed-based velocity from
        // Fly.
        m_rigid.velocity = transform.forward * m_FirstVelocity;
    }

    public void FixedUpdate()
    {
        Fly();
    }

    public override void Fly()
    {
        if (m_rigid.velocity != Vector3.zero)
        {
            transform.forward = m_rigid.velocity.normalized;
        }
        m_rigid.velocity = new Vector3(transform.forward.x * m_Speed * Time.fixedDeltaTime, transform.forward.y * m_Speed * Time.fixedDeltaTime, 0);
        if (m_Speed < m_SpeedMax)
        {

            m_Speed += m_SpeedMult * Time.fixedDeltaTime;
        }
    }




    public override void OnCollisionEnter(Collision collision)
    {
        Destroy(gameObject);
    }
    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
