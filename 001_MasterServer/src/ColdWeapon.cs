/*
 * Melee weapon that deals damage only through physical contact; AttackType does nothing.
 * OnCollisionEnter applies the holder's PlayerAttack.m_coldattckforce, but only while the weapon
 * is held in a hand and the holder's m_CanMakeDamageNoWeapon flag is true. A player body-part hit
 * sets that flag to false, so later contacts do nothing until it becomes true again. Boss and
 * ObjectHealth hits do not change the flag.
 */
using System;
using UnityEngine;
/// <summary>
/// 冷兵器
/// </summary>
public class ColdWeapon : WeaponBase
{
    public bool m_IsHurtSelf;

    public player m_player;
    public float m_TakedamageForceSize;

    public SoundEffet m_soundEffet;

    public override void Start()
    {
        base.Start();
        m_soundEffet = GetComponent<SoundEffet>();
    }

    public override void AttackType(Vector3 vec)
    {
        return;
    }

    public override void OnCollisionEnter(Collision collision)
    {
        base.OnCollisionEnter(collision);

        if (!m_IsPlayerHand)
        {
            return;
        }

        // A weapon without a parent returns here. Contacts with anything under the parent's root,
        // which is the holder's own hierarchy, are ignored.
        if(this.transform.parent==null)
        {
            return;
        }
        //只能打到非拿武器的人
        if (collision.transform.root == this.transform.parent.root)
        {
            return;
        }
        // The holder is read from m_behaviorControl on every contact, so a weapon that changes
        // hands damages for its new holder.
        m_player = m_behaviorControl.m_player;
        if (m_player == null)
        {
            return;
        }

        if (m_player.m_PlayerAttack==null)
        {
            return;
        }

        if (!m_player.m_PlayerAttack.m_CanMakeDamageNoWeapon)
        {
            return;
        }

        // Body-part hit: damage is sent along the holder's aim forward with m_TakedamageForceSize,
        // and the part index comes from RigidBodyIndexHolder.
        if (collision.collider.tag== "Rigidbodys")
        {
            player collisionPlayer = collision.transform.root.GetComponent<player>();

            if(collisionPlayer== m_player&&!m_IsHurtSelf)
            {
                return;
            }

            int index = collision.transform.GetComponent<RigidBodyIndexHolder>().Index;

            Vector3 AimdirectionforWard = m_player.m_AimBase.forward;

            collisionPlayer.m_healthHandle.PlayerSendTakeDamage( m_player.m_PlayerAttack.m_coldattckforce, gameObject, AimdirectionforWard, index, m_TakedamageForceSize, true);

            // Clearing the flag limits damage to one player body part until the flag is set again.
            m_player.m_PlayerAttack.m_CanMakeDamageNoWeapon = false;
        }


        // Boss and ObjectHealth damage use the same attack value and are applied even when the
        // player branch above did not run.
        BossBase bossBase = collision.transform.GetComponent<BossBase>();
        if (bossBase)
        {
            bossBase.ReduceHp(m_player.m_PlayerAttack.m_coldattckforce);
        }

        ObjectHealth objectHealth = collision.transform.GetComponent<ObjectHealth>();
        if (objectHealth)//与静态地图等物体碰撞
        {
            objectHealth.ReduceHp(m_player.m_PlayerAttack.m_coldattckforce);
        }

    }
}
