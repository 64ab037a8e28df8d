/*
 * Fires a bouncing shot. It realigns to its velocity every physics step, so it carries on along
 * its rebound direction, and it accelerates in the XY plane. Every collision damages the player
 * part, boss or destructible object it touches, with no per-character limit.
 */
using UnityEngine;

public class SpringBullet : BulletBase
{
    public float m_FirstVelocity = 200f;//初速度

    // Start is called before the first frame update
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

        // The velocity is m_Speed × fixedDeltaTime along the current facing, with z dropped. For
        // example, 1000 × 0.02 gives 20.
        m_rigid.velocity = new Vector3(transform.forward.x * m_Speed * Time.fixedDeltaTime, transform.forward.y * m_Speed * Time.fixedDeltaTime, 0);
        if (m_Speed < m_SpeedMax)
        {

            m_Speed += m_SpeedMult * Time.fixedDeltaTime;
        }

    }

    public override void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.CompareTag("Rigidbodys"))
        {
            // A "Rigidbodys" hit must have a player on its root and a RigidBodyIndexHolder on the
            // hit part.
            player player = collision.transform.root.GetComponent<player>();
            if (player.m_BehaviorControl.m_weapon != null && player.m_BehaviorControl.m_weapon.GetType() == typeof(ColdWeapon))
            {
                ColdWeapon weapon = player.m_BehaviorControl.m_weapon as ColdWeapon;
            }
            if (m_Playerid == player.m_playid && !m_IsDamageSelfPlayer)
            {
                return;
            }
            int index = collision.transform.GetComponent<RigidBodyIndexHolder>().Index;
            player.m_healthHandle.PlayerSendTakeDamage(m_BulletAtk, gameObject, transform.forward, index, m_TakedamageForceSize,true);
        }

        // The boss and object checks also run after a player hit, unless the owner check returned
        // early.
        BossBase bossCom = collision.transform.GetComponent<BossBase>();
        if (bossCom)
        {
            bossCom.ReduceHp(m_BulletAtk);
        }

        //关于射击可破坏物体------------------
        ObjectHealth ohCom = collision.transform.GetComponent<ObjectHealth>();
        if (ohCom)
        {
            ohCom.ReduceHp(m_BulletAtk);
        }
    }
}
