/*
 * Bullet that gets one push along m_direction at Start, keeps facing its velocity, and on hitting
 * a player body part sends damage with a knockback along its forward direction.
 */
using UnityEngine;
using System;

public class Bullet_4v4 : BulletBase_4v4
{
    public override void Start()
    {
        base.Start();
        Fly();
    }

    public override void Fly()
    {
        m_rigid.AddForce(m_direction * m_Speed);
    }

    void Update()
    {
        if (m_rigid.velocity.normalized != Vector3.zero)
        {
            transform.forward = m_rigid.velocity.normalized;
        }
    }

    public override void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.CompareTag("Rigidbodys"))
        {
            Player_4v4 player = collision.transform.root.GetComponent<Player_4v4>();
            if (m_Playerid == player.m_playid && !m_IsDamageSelfPlayer)
                return;
            int index = collision.transform.GetComponent<RigidBodyIndexHolder>().Index;
            DamageForce_4v4 damageforce;
            damageforce.AttackObjType = E_AttackObjType.e_Bullet;
            damageforce.playerid = m_Playerid;
            damageforce.weaponType = m_HotWeaponType;
            damageforce.damage = m_BulletAtk;
            damageforce.ForceDir = transform.forward;
            damageforce.index = index;
            damageforce.ForceSize = m_TakedamageForceSize;
            player.m_healthHandle.PlayerSendTakeDamage(damageforce, true);
            // Clearing the effect stops the base OnDestroy from broadcasting it for player hits.
            m_Effect = null;
        }

        // The ignore-tag check runs after damage, so it only decides whether the bullet survives
        // the contact.
        if (!DoDamageCheck(collision.gameObject))
            return;

        Destroy(base.gameObject);
    }

}
