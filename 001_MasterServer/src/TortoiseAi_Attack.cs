/*
 * Attack state of the boss state machine. On entry it plays the attack variant given as data and
 * starts the flame sound. On exit it stops the sound and resets its timer. On the server, after 2
 * seconds in this state it requests a return to the state that preceded the attack.
 */
using UnityEngine;
using Spine.Unity;

/// <summary>
/// 乌龟进行攻击
/// </summary>
class TortoiseAi_Attack : BaseTortoiseState
{
    /// <summary>
    /// 攻击定时器
    /// </summary>
    private float AttackTimer;
    public TortoiseAi_Attack(TortoiseStateMgr _TortoiseStateMgr)
        : base(_TortoiseStateMgr)
    {
        m_type = E_TortoiseState.e_Attack;
    }
    /// <summary>
    /// 状态机进入接口
    /// </summary>
    /// <param name="_type">状态机</param>
    /// <param name="data">数据</param>
    /// <returns>ture or false</returns>
    public override bool enter(E_TortoiseState _type, System.Object data)
    {
        // data must be a boxed int; entering this state with null or another type fails the unbox.
        int i = (int)data;
        m_TortoiseStateMgr.m_BossTortoise.Attack(i);
        m_TortoiseStateMgr.m_BossTortoise.m_FlamingSoundEffet.PlaySound();
        return true;
    }
    /// <summary>
    /// 状态机退出接口
    /// </summary>
    /// <param name="_type">状态机类型</param>
    /// <param name="data">数据</param>
    /// <returns></returns>
    public override bool exit(E_TortoiseState _type, System.Object data)
    {
        m_TortoiseStateMgr.m_BossTortoise.m_FlamingSoundEffet.StopSound();
        AttackTimer = 0;
        return base.exit(_type, data);
    }
    /// <summary>
    /// Loop接口
    /// </summary>
    /// <returns></returns>
    public override bool loop()
    {
        if (m_TortoiseStateMgr.m_BossTortoise.m_IsServer == false)
        {
            return true;
        }

        AttackTimer += Time.deltaTime;

        // The timer is reset only in exit, so the request is sent every frame until the state
        // change arrives.
        if (AttackTimer >= 2)
        {
            int i = Random.Range(0, 2);
            // m_LastState is the state ChangeState recorded when this attack began.
            m_TortoiseStateMgr.m_BossTortoise.SendChangeState(m_LastState.m_type, i);
        }
        return true;
    }
}
