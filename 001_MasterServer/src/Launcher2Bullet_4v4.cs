/*
 * A projectile that turns to face its XY velocity on each physics step and accelerates toward
 * m_SpeedMax. It records which body parts of each player it is touching, keyed by the player's
 * root transform. Damage is sent only when the first part of a root is touched, so a player takes
 * one hit per contact rather than one per part.
 */
using System.Collections.Generic;
using UnityEngine;

public class Launcher2Bullet_4v4 : BulletBase_4v4
{
    public Dictionary<Transform, List<Transform>> m_colliderDIC = new Dictionary<Transform, List<Transform>>();
    public float m_FirstVelocity = 200f;

    public override void Start()
    {
        base.Start();
        m_rigid.velocity = transform.forward * m_FirstVelocity;
    }
    void FixedUpdate()
    {
        Fly();
    }

    public override void Fly()
    {
        Vector3 tempforword = new Vector3(m_rigid.velocity.normalized.x, m_rigid.velocity.normalized.y, 0);
        // A zero velocity falls back to facing +Y, so the velocity below can still be rebuilt.
        if (tempforword != Vector3.zero)
            transform.forward = tempforword;
        else
            transform.forward = new Vector3(0, 1, 0);
        m_rigid.velocity = new Vector3(transform.forward.x * m_Speed * Time.fixedDeltaTime, transform.forward.y * m_Speed * Time.fixedDeltaTime, 0);
        if (m_Speed < m_SpeedMax)
            m_Speed += m_SpeedMult * Time.fixedDeltaTime;

   
    }

    public override void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.CompareTag("Rigidbodys"))
        {
            // Further parts of a player already being touched are only recorded and deal no extra
            // damage.
            if (m_colliderDIC.ContainsKey(collision.transform.root))
            {
                m_colliderDIC[collision.transform.root].Add(collision.transform);
            }
            else
            {
                List<Transform> list = new List<Transform>();
                list.Add(collision.transform);
                m_colliderDIC.Add(collision.transform.root, list);

                Player_4v4 player = collision.transform.root.GetComponent<Player_4v4>();


                // The entry is added before this check, so the owner's own parts are tracked even
                // when they take no damage.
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

    void OnCollisionExit(Collision collision)
    {
        if (collision.collider.CompareTag("Rigidbodys"))
        {
            // This assumes the root was recorded on enter. When its last part leaves, the entry is
            // dropped, so the next touch damages again.
            m_colliderDIC[collision.transform.root].Remove(collision.transform);
            if (m_colliderDIC[collision.transform.root].Count == 0)
            {
                m_colliderDIC.Remove(collision.transform.root);
            }
        }
       
    }
}
