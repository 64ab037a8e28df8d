/*
 * Projectile that starts at m_FirstVelocity, then each physics step turns to face its velocity and
 * sets a speed in the XY plane that grows toward m_SpeedMax; any collision destroys it.
 */
using UnityEngine;

public class BlackHoleBullet_4v4 : BulletBase_4v4
{
    public float m_FirstVelocity = 200;
    public override void Start()
    {
        base.Start();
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
        // The first FixedUpdate replaces the launch velocity; for example m_Speed 100 at
        // fixedDeltaTime 0.02 gives a magnitude of 2.
        m_rigid.velocity = new Vector3(transform.forward.x * m_Speed * Time.fixedDeltaTime * 1, transform.forward.y * m_Speed * Time.fixedDeltaTime * 1, 0);
        if (m_Speed < m_SpeedMax)
        {
            m_Speed += m_SpeedMult * Time.fixedDeltaTime;
        }
    }
    public override void OnCollisionEnter(Collision collision)
    {
        Destroy(base.gameObject);
    }
}
