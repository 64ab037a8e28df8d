/*
 * Hit stun. enter needs a HealthHandle.DamageInfo, restarts the timer and passes the hit to
 * TakeHit. loop adds frame time and asks for Idle after 0.1 s. exit refuses every change except
 * death until the timer passes 0.2 s.
 */
using UnityEngine;

/// <summary>
/// 被击（硬直）：参数是 HealthHandle.DamageInfo。进入时播受击特效、击退，服务器（或单机）扣血；
/// 0.1 秒后回到空闲，0.2 秒内不能切到别的状态（死亡除外）
/// </summary>
class playerAi_beiji : basePlayerState
{
    public float m_cd_Time;

    public playerAi_beiji(PlayerStateMgr _PlayerStateMgr) : base(_PlayerStateMgr)
    {
        m_type = e_play_State_type.e_AiType_beiji;
    }

    public override bool enter(e_play_State_type _type, object data)
    {
        HealthHandle.DamageInfo info = data as HealthHandle.DamageInfo;
        if (info == null)
        {
            return false;
        }
        m_cd_Time = 0;
        m_PlayerStateMgr.m_player.m_healthHandle.TakeHit(info);
        return true;
    }

    public override bool exit(e_play_State_type _type, object data)
    {
        if (_type == e_play_State_type.e_AiType_dead)
        {
            m_cd_Time = 0;
            return true;
        }
        // Example: an Idle request at 0.15 s is refused and one at 0.21 s is accepted.
        return m_cd_Time > 0.2f;
    }

    public override bool loop()
    {
        m_cd_Time += Time.deltaTime;
        if (m_cd_Time > 0.1f)
        {
            // Between 0.1 s and 0.2 s exit still refuses, so this request repeats every frame
            // until one gets through.
            m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_Idle);
        }
        return true;
    }
}
