/*
 * Fires a fast shot that faces its velocity and accelerates in the XY plane. Its contacts go
 * through a trigger, so it passes through targets and damages only players, and never the owner
 * unless self-damage is allowed.
 */
using UnityEngine;

public class ShortLaserBullet : BulletBase {
    public float m_FirstVelocity = 200f;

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
        m_rigid.velocity = new Vector3(transform.forward.x * m_Speed * Time.fixedDeltaTime, transform.forward.y * m_Speed * Time.fixedDeltaTime, 0);
        if (m_Speed < m_SpeedMax)
        {

            m_Speed += m_SpeedMult * Time.fixedDeltaTime;
        }

    }
    /// <summary>
    /// Each trigger entry on a "Rigidbodys" part damages that player, so one pass through several
    /// body parts hits once per part.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Rigidbodys"))
        {
            player player = other.transform.root.GetComponent<player>();
            if (m_Playerid == player.m_playid && !m_IsDamageSelfPlayer)
            {
                return;
            }
            int index = other.transform.GetComponent<RigidBodyIndexHolder>().Index;
            player.m_healthHandle.PlayerSendTakeDamage(m_BulletAtk, gameObject, transform.forward, index, m_TakedamageForceSize, true);
        }
    }
}
