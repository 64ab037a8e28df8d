/*
 * A light hit that runs beside the main state. Its own enter(object) and exit(object) take no
 * state type. m_isActive blocks a second hit while one is running. loop adds frame time, and after
 * 0.1 s it calls exit. exit clears the flag and requests Idle.
 */
using UnityEngine;

/// <summary>
/// 小被击（无硬直）：不在状态表里，由 HealthHandle 直接 enter，PlayerStateMgr.loop 每次调用 loop；
/// 效果同被击，0.1 秒后结束并回到空闲
/// </summary>
public class playerAi_xiaobeiji : basePlayerState
{
    public bool m_isActive;
    public float m_cd_Time;

    public playerAi_xiaobeiji(PlayerStateMgr _PlayerStateMgr) : base(_PlayerStateMgr)
    {
        m_type = e_play_State_type.e_AiType_xiaobeiji;
    }

    public bool enter(object data)
    {
        HealthHandle.DamageInfo info = data as HealthHandle.DamageInfo;
        if (m_isActive || info == null)
        {
            // A hit that arrives during the active 0.1 s is dropped, not queued.
            return false;
        }
        m_cd_Time = 0;
        m_isActive = true;
        m_PlayerStateMgr.m_player.m_healthHandle.TakeHit(info);
        return true;
    }

    public bool exit(object data)
    {
        m_cd_Time = 0;
        m_isActive = false;
        // This Idle request goes through the main state's exit, so that state can refuse it.
        m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_Idle);
        return true;
    }

    public override bool loop()
    {
        // When inactive, loop does nothing, so the timer only runs between enter and exit.
        if (!m_isActive)
        {
            return true;
        }
        m_cd_Time += Time.deltaTime;
        if (m_cd_Time > 0.1f)
        {
            exit(null);
        }
        return true;
    }
}
