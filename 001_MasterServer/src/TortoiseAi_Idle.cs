using UnityEngine;

/// <summary>
/// 乌龟的待机状态
/// </summary>
class TortoiseAi_Idle : BaseTortoiseState
{
    public TortoiseAi_Idle(TortoiseStateMgr _TortoiseStateMgr)
        : base(_TortoiseStateMgr)
    {
        m_type = E_TortoiseState.e_Idle;
    }
    /// <summary>
    /// 状态机进入接口
    /// </summary>
    /// <param name="_type">状态机</param>
    /// <param name="data">数据</param>
    /// <returns>ture or false</returns>
    public override bool enter(E_TortoiseState _type, System.Object data)
    {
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
        return base.exit(_type, data);
    }
    /// <summary>
    /// Loop接口
    /// </summary>
    /// <returns></returns>
    public override bool loop()
    {
        return true;
    }

}
