/*
 * A projectile launched at m_FirstVelocity. On each physics step it faces along its velocity and
 * gets an XY velocity of forward × m_Speed × fixedDeltaTime, accelerating toward m_SpeedMax.
 * Hitting a Rigidbodys-tagged part sends damage along the bullet's forward, except on the owner's
 * own body unless self damage is on. This class does not destroy the bullet on impact.
 */
using UnityEngine;

public class SpringBullet_4v4 : BulletBase_4v4
{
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
        // Direction is read back from the rigidbody's velocity each step, so a bounce off a
        // surface changes the flight direction.
        if (m_rigid.velocity != Vector3.zero)
            transform.forward = m_rigid.velocity.normalized;
        m_rigid.velocity = new Vector3(transform.forward.x * m_Speed * Time.fixedDeltaTime, transform.forward.y * m_Speed * Time.fixedDeltaTime, 0);
        if (m_Speed < m_SpeedMax)
            m_Speed += m_SpeedMult * Time.fixedDeltaTime;
    }

    public override void OnCollisionEnter(Collision collision)
    {

        if (collision.collider.CompareTag("Rigidbodys"))
        {
            Player_4v4 player = collision.transform.root.GetComponent<Player_4v4>();

            if (m_Playerid == player.m_playid && !m_IsDamageSelfPlayer)
                return;

            int index = collision.transform.GetComponent<RigidBodyIndexHolder>().Index;

            DamageForce_4v4 damageInfo;
            damageInfo.AttackObjType = E_AttackObjType.e_Bullet;
            damageInfo.playerid = m_Playerid;
            damageInfo.weaponType = m_HotWeaponType;
            damageInfo.damage = m_BulletAtk;
            damageInfo.ForceDir = transform.forward;
            damageInfo.index = index;
            damageInfo.ForceSize = m_TakedamageForceSize;

            player.m_healthHandle.PlayerSendTakeDamage(damageInfo, true);
        }
    }


}
