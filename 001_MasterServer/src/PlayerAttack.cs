/*
 * Per-player attack state that limits attacks with a cooldown and routes each one by the weapon
 * held. Update adds frame time to m_Attack_CD_Count while CanAttack is false, and CanAttack
 * succeeds once the count reaches m_AttackSpeed. Attack resets the count. Offline it changes the
 * player's state directly, and online it sends the request through the attack message sender. Guns
 * fire directly in both modes. Init must run once the player's BehaviorControl exists, or every
 * attack is ignored.
 */
using UnityEngine;

public class PlayerAttack
{
    private player m_player;
    public int m_HandattackForce = 10;
    public int m_FootattackForce = 10;

    public int m_coldattckforce;

    public float m_HandAttackSpeed = 0.3f;
    public float m_AttackSpeed;
    public float m_Attack_CD_Count;
    public bool m_CanMakeDamageNoWeapon = false;

 

    private BehaviorControl m_behaviorControl;

    public PlayerAttack(player player)
    {
        m_player = player;
        // The cooldown starts at the hand speed of 0.3 s, and the counter starts at 0, so the
        // first attack is ready after 0.3 s of updates.
        m_AttackSpeed = m_HandAttackSpeed;
    }

    public void Init()
    {
        m_behaviorControl = m_player.m_BehaviorControl;
    }

    public void Update()
    {
        // Counting stops on the frame the check first passes, so the count ends just past
        // m_AttackSpeed.
        if (!CanAttack())
            m_Attack_CD_Count += Time.deltaTime;
    }

    public void Attack(Vector3 vec)
    {

        // Attack itself does not consult CanAttack.
        if (!clientMsgLogin.getMe().m_islogin_pclient)
        {
            //单机模式下
            NoNetAttack(vec);
        }
        else
        {
            NetAttack(vec);
        }
    }

    public bool CanAttack()
    {
        if (m_Attack_CD_Count >= m_AttackSpeed)
        {
            // Passing the check clears the no-weapon damage flag, so calling CanAttack changes
            // state.
            m_CanMakeDamageNoWeapon = false;
            return true;
        }
        return false;
    }

    void NoNetAttack(Vector3 vec)
    {
        if (m_behaviorControl == null)
            return;

        m_Attack_CD_Count = 0;

        // The flag is set for every weapon type, then cleared again the next time CanAttack
        // passes.
        m_CanMakeDamageNoWeapon = true;
        if (m_behaviorControl.mfight == Fight.EMPTY)
        {
            m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_att, vec);
        }
        else if (m_behaviorControl.mfight == Fight.SWORD)
        {
            m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_coldWeaponAtt, vec);
        }
        else if (m_behaviorControl.mfight == Fight.GUN)
        {
            //直接使用 使用发射子弹攻击
            m_player.m_BehaviorControl.Hot_ColdWeaponAttack(vec);
        }
    }


    void NetAttack(Vector3 vec)
    {
        if (m_behaviorControl == null)
            return;
        m_Attack_CD_Count = 0;

        m_CanMakeDamageNoWeapon = true;
        if (m_behaviorControl.mfight == Fight.EMPTY)
        {
            pClientMsgPlayerAttack.getMe().SendEMPTYAttack(vec);
        }
        else if (m_behaviorControl.mfight == Fight.SWORD)
        {
            pClientMsgPlayerAttack.getMe().SendColdWeaponAttack(vec);
        }
        else if (m_behaviorControl.mfight == Fight.GUN)
        {
            //直接使用 使用发射子弹攻击
            m_player.m_BehaviorControl.Hot_ColdWeaponAttack(vec);
        }
    }
}
