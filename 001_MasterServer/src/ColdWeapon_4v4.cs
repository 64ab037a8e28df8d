/*
 * Base for melee weapons. When the weapon physically hits a part tagged Rigidbodys that belongs to
 * another root, it builds a DamageForce_4v4 from the weapon's stats and the owner's aim direction.
 * It then sends that through the hit player's health handle. A hit only counts while the owner's
 * m_CanMakeDamageNoWeapon flag is set, and the flag is cleared after sending, so one set of the
 * flag yields one damage message.
 */
using UnityEngine;

public class ColdWeapon_4v4 : WeaponBase_4v4
{
    [HideInInspector]
    public Player_4v4 m_player;//本武器装备在的玩家身上
    [HideInInspector]
    public SoundEffet m_soundEffet;//音效

    public float m_TakedamageForceSize; //伤害大小   
    public bool m_IsHurtSelf = false;

    public virtual void Start()
    {
        m_soundEffet = GetComponent<SoundEffet>();
    }

    public override void AttackType(Vector3 vec)
    {
    }
    public virtual void OnCollisionEnter(Collision collision)
    {

        if (collision.collider.tag != "Rigidbodys")
            return;
        if (transform.parent == null)
            return;
        if (collision.transform.root == transform.parent.root)
            return;
        if (m_player == null)
            return;
        if (m_player.m_PlayerAttack == null)
            return;
        if (!m_player.m_PlayerAttack.m_CanMakeDamageNoWeapon)
            return;

        Player_4v4 player = collision.transform.root.GetComponent<Player_4v4>();

        if (player == m_player && !m_IsHurtSelf)
            return;

        // The index picks out which body part was struck; the hit collider must carry a
        // RigidBodyIndexHolder.
        int index = collision.transform.GetComponent<RigidBodyIndexHolder>().Index;
        Vector3 dir = m_player.m_AimBase.forward;

         DamageForce_4v4 damageInfo;
            damageInfo.AttackObjType = E_AttackObjType.e_coldweapon;
            damageInfo.playerid = m_player.m_playid;
            damageInfo.weaponType = m_WeaponType;
            damageInfo.damage = m_WeaponAtkForce;
            damageInfo.ForceDir = dir;
            damageInfo.index = index;
            damageInfo.ForceSize = m_TakedamageForceSize;

        player.m_healthHandle.PlayerSendTakeDamage(damageInfo, true);
      

        m_player.m_PlayerAttack.m_CanMakeDamageNoWeapon = false;
    }

}
