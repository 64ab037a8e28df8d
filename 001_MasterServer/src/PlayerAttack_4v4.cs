/*
 * Tracks a player's attack cooldown and turns an attack direction into the matching network
 * message or local weapon call. NetAttack and the attack states reset m_Attack_CD_Count to 0.
 * Update adds frame time only while CanAttack is false, so the count stops growing once it reaches
 * m_AttackSpeed, and that same CanAttack call clears m_CanMakeDamageNoWeapon.
 */
using UnityEngine;

/// <summary>
/// 玩家攻击类
/// </summary>
public class PlayerAttack_4v4 : MonoBehaviour
{
    [HideInInspector]
    public int m_coldattckforce;
    [HideInInspector]
    public float m_AttackSpeed;
    [HideInInspector]
    public bool m_CanMakeDamageNoWeapon;
    [HideInInspector]
    public float m_Attack_CD_Count;

    public int m_HandattackForce = 10;
    public int m_FootattackForce = 10;
    public float m_HandAttackSpeed = 2f;

    private Player_4v4 m_player;    //此玩家
    private BehaviorControl_4v4 m_behaviorControl;    //武器类
    private void Awake()
    {
        m_player = GetComponent<Player_4v4>();
        m_behaviorControl = GetComponent<BehaviorControl_4v4>();

        // The cooldown length starts as the hand attack speed, 2 seconds by default, so a count
        // reset to 0 allows the next attack about 2 seconds later.
        m_AttackSpeed = m_HandAttackSpeed;
    }

    void Update()
    {
        if (!CanAttack())
        {
            m_Attack_CD_Count += Time.deltaTime;
        }
    }

    //同步攻击
    public void NetAttack(Vector3 vec)
    {
        if ( m_behaviorControl == null )
        {
            return;
        }
        m_Attack_CD_Count = 0;
        m_CanMakeDamageNoWeapon = true;

        // The enum's default value means no weapon; any Fight value other than these three only
        // resets the cooldown.
        if (m_behaviorControl.mfight == default(Fight))
        {
            M4v4ClientMsgPlayerAttack.getMe().SendEMPTYAttack(vec);
        }
        else if (m_behaviorControl.mfight == Fight.SWORD)
        {
            M4v4ClientMsgPlayerAttack.getMe().SendColdWeaponAttack(vec);
        }
        else if (m_behaviorControl.mfight == Fight.GUN)
        {
            // A gun attack is not sent as a message here but runs directly through the player's
            // behaviour control.
            m_player.m_BehaviorControl.Hot_ColdWeaponAttack(vec);
        }
    }

    /// <summary>
    /// 攻击cd是否结束
    /// </summary>
    /// <returns></returns>
    public bool CanAttack()
    {
        if (m_Attack_CD_Count >= m_AttackSpeed)
        {
            m_CanMakeDamageNoWeapon = false;
            return true;
        }
        return false;
    }
}
