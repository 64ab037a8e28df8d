using UnityEngine;

/// <summary>
/// 乌龟向左移动
/// </summary>
class TortoiseAi_MoveLeft : BaseTortoiseState
{
    public TortoiseAi_MoveLeft(TortoiseStateMgr _TortoiseStateMgr)
        : base(_TortoiseStateMgr)
    {
        m_type = E_TortoiseState.e_MoveLeft;
    }
    /// <summary>
    /// 状态机进入接口
    /// </summary>
    /// <param name="_type">状态机</param>
    /// <param name="data">数据</param>
    /// <returns>ture or false</returns>
    public override bool enter(E_TortoiseState _type, System.Object data)
    {
        m_TortoiseStateMgr.m_BossTortoise.m_AnimateTrans.localScale = new Vector3(1.5f, 1.5f, 1);
        m_TortoiseStateMgr.m_BossTortoise.m_MoveSoundEffet.PlaySound();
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
        m_TortoiseStateMgr.m_BossTortoise.m_MoveSoundEffet.StopSound();
        return base.exit(_type, data);
    }
    /// <summary>
    /// Loop接口
    /// </summary>
    /// <returns></returns>
    public override bool loop()
    {
        m_TortoiseStateMgr.m_BossTortoise.MoveLeft();
        return true;
    }
}
