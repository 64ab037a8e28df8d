/*
 * Default player state: enter, loop and loopAllTime do nothing and succeed. Exit refuses only a
 * switch to the state's own type, which stops ChangeState from re-entering the current state.
 */
using UnityEngine;

/// <summary>
/// 玩家状态基类
/// </summary>
public class basePlayerState_4v4 
{
    public e_play_State_type m_type;  //状态类型
    public PlayerStateMgr_4v4 m_PlayerStateMgr;   //状态类

    public basePlayerState_4v4(PlayerStateMgr_4v4 _PlayerStateMgr)
    {
        m_PlayerStateMgr = _PlayerStateMgr;
    }

    //进入状态
    public virtual bool enter(e_play_State_type _type, object data)
    {
        return true;
    }

    //退出状态 _type=状态类型
    public virtual bool exit(e_play_State_type _type, object data)
    {
        if (m_type == _type)
        {
            return false;
        }
        return true;
    }

    //需要循环的时候调用
    public virtual bool loop()
    {
        return true;
    }

    //需要一直循环的时候调用
    public virtual bool loopAllTime()
    {
        return true;
    }
}
