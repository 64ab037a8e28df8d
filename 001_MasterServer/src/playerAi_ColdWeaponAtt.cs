/*
 * Starts a weapon swing and waits for the attack to become ready again. enter needs a boxed
 * Vector3 direction. It arms weapon-less damage and zeroes the attack counter. It shakes the
 * camera only for a controllable player holding a weapon, then asks BehaviorControl to swing. loop
 * requests Idle once PlayerAttack.CanAttack is true.
 */
using UnityEngine;

/// <summary>
/// 冷兵器攻击：进入时挥动手里的武器（参数是攻击方向 Vector3），攻击冷却结束回到空闲；可被打断
/// </summary>
class playerAi_ColdWeaponAtt : basePlayerState
{
    public playerAi_ColdWeaponAtt(PlayerStateMgr _PlayerStateMgr) : base(_PlayerStateMgr)
    {
        m_type = e_play_State_type.e_AiType_coldWeaponAtt;
    }

    public override bool enter(e_play_State_type _type, object data)
    {
        if (data == null)
        {
            // Without a direction the state refuses entry; any other non-Vector3 object would
            // throw when unboxed below.
            return false;
        }
        Vector3 attdir = (Vector3)data;
        player _player = m_PlayerStateMgr.m_player;
        _player.m_PlayerAttack.m_CanMakeDamageNoWeapon = true;
        _player.m_PlayerAttack.m_Attack_CD_Count = 0;
        BehaviorControl behaviorControl = _player.m_BehaviorControl;
        if (behaviorControl == null)
        {
            // With no BehaviorControl, entry still succeeds with damage armed, but there is no
            // shake and no swing.
            return true;
        }
        // 自己挥武器时按武器的震动参数震镜头
        CameraAI cameraAI = Object.FindObjectOfType<CameraAI>();
        if (cameraAI != null && cameraAI.m_CameraStateMgr != null && _player.canControl() && behaviorControl.m_weapon != null)
        {
            // Strength scales with the weapon: an m_SharkeSize of 5 gives 0.5, and the duration is
            // m_SharkTime.
            cameraAI.m_CameraStateMgr.ChangeState(CameraShakeState.e_Shake, attdir, 0.1f * behaviorControl.m_weapon.m_SharkeSize, behaviorControl.m_weapon.m_SharkTime);
        }
        behaviorControl.Hot_ColdWeaponAttack(attdir);
        return true;
    }

    public override bool exit(e_play_State_type _type, object data)
    {
        // Leaving is always allowed, so any requested state can cut the swing short.
        return true;
    }

    public override bool loop()
    {
        if (m_PlayerStateMgr.m_player.m_PlayerAttack.CanAttack())
        {
            m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_Idle);
        }
        return true;
    }
}
