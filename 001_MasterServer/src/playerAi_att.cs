/*
 * Starts an unarmed punch or kick and waits for the attack to become ready again. enter takes a
 * boxed Vector3 direction, arms weapon-less damage and zeroes the attack counter. For a
 * controllable player it shakes the camera at a fixed 0.5 strength for 0.2, then calls
 * EmptyAttack. loop requests Idle once CanAttack is true.
 */
using UnityEngine;

/// <summary>
/// 空手攻击：进入时出拳/踢腿（参数是攻击方向 Vector3），攻击冷却结束回到空闲；可被打断
/// </summary>
class playerAi_att : basePlayerState
{
    public playerAi_att(PlayerStateMgr _PlayerStateMgr) : base(_PlayerStateMgr)
    {
        m_type = e_play_State_type.e_AiType_att;
    }

    public override bool enter(e_play_State_type _type, object data)
    {
        if (data == null)
        {
            return false;
        }
        Vector3 attdir = (Vector3)data;
        player _player = m_PlayerStateMgr.m_player;
        _player.m_PlayerAttack.m_CanMakeDamageNoWeapon = true;
        _player.m_PlayerAttack.m_Attack_CD_Count = 0;
        // 自己出拳时镜头震动
        CameraAI cameraAI = Object.FindObjectOfType<CameraAI>();
        if (cameraAI != null && cameraAI.m_CameraStateMgr != null && _player.canControl())
        {
            cameraAI.m_CameraStateMgr.ChangeState(CameraShakeState.e_Shake, attdir, 0.5f, 0.2f);
        }
        // A missing BehaviorControl only skips the punch itself; the shake above has already run
        // and entry still succeeds.
        if (_player.m_BehaviorControl != null)
        {
            _player.m_BehaviorControl.EmptyAttack(attdir);
        }
        return true;
    }

    public override bool exit(e_play_State_type _type, object data)
    {
        // Leaving is always allowed, so any requested state can interrupt the punch.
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
