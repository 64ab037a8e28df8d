using UnityEngine;

/// <summary>
/// 乌龟状态基类
/// </summary>
public class BaseTortoiseState
{
    /// <summary>
    /// 状态类型
    /// </summary>
    public E_TortoiseState m_type;
    /// <summary>
    /// 状态机管理器
    /// </summary>
    public TortoiseStateMgr m_TortoiseStateMgr;
    /// <summary>
    /// 上一个状态
    /// </summary>
    public BaseTortoiseState m_LastState;

    public BaseTortoiseState(TortoiseStateMgr _TortoiseStateMgr)
    {
        m_TortoiseStateMgr = _TortoiseStateMgr;
    }
    /// <summary>
    /// 状态机进入接口
    /// </summary>
    /// <param name="_type">状态机</param>
    /// <param name="data">数据</param>
    /// <returns>ture or false</returns>
    public virtual bool enter(E_TortoiseState _type, System.Object data)
    {
        return true;
    }
    /// <summary>
    /// 状态机退出接口
    /// </summary>
    /// <param name="_type">状态机类型</param>
    /// <param name="data">数据</param>
    /// <returns></returns>
    public virtual bool exit(E_TortoiseState _type, System.Object data)
    {
        if (m_type == _type)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Loop接口
    /// </summary>
    /// <returns></returns>
    public virtual bool loop()
    {
        return true;
    }
}
