/*
 * Keeps a map of player states by type plus the current state, and switches between them.
 * ChangeState first asks the current state's exit and stops if it returns false. It then makes the
 * new state current, calls enter, and on clients syncs the change for the locally controlled
 * player. setCurState and ChangeStateEx switch without that veto and without sync, and loop ticks
 * the current state plus loopAllTime of every registered state.
 */
using UnityEngine;

/// <summary>
/// 玩家状态管理基类
/// </summary>
public class basePlayerStateMgr_4v4
{
    public basePlayerState_4v4 m_pCurrentState;     //当前状态

   public gameMap<e_play_State_type, basePlayerState_4v4> m_baseStateMap = new gameMap<e_play_State_type, basePlayerState_4v4>();   //状态类集合
	
    //添加状态
	public void addState(basePlayerState_4v4 s)
	{
		m_baseStateMap.AddOrReplace(s.m_type, s);
	}

    //通过状态类型获取状态类
    public basePlayerState_4v4 getState(e_play_State_type t)
    {
        basePlayerState_4v4 s;
        m_baseStateMap.TryGetValue(t, out s);
        return s;
    }

    //获取当前状态类
    public basePlayerState_4v4 getCurState()
    {
        return m_pCurrentState;
    }

    //获取当前状态类型
	public e_play_State_type getCurStateType()
	{
        // Assumes a current state has been set; both type getters return the same value.
        return m_pCurrentState.m_type;
    }

    //获取当前状态类型
    public e_play_State_type getCurStateType_beiji()
    {
        return m_pCurrentState.m_type;
    }

    //设置当前状态
    public bool setCurState(e_play_State_type _type, object data = null)
	{
        basePlayerState_4v4 s = getState(_type);
		if (s == null)
			return false;

		// Unlike ChangeState, no exit is called and nothing is sent.
		s.enter(_type, data);
		m_pCurrentState = s;
		return true;
	}

    //改变状态
    public bool ChangeState(e_play_State_type _type, object data = null)
	{
        basePlayerState_4v4 s = getState(_type);
        if (s == null)
        {
            return false; 
        }

        if (m_pCurrentState != null)
        {
            bool b = m_pCurrentState.exit(_type, data);
            if (!b)
            {
                //返回false 就是不能改变状态
                return false;
            }
        }

        // The new state is current before enter runs, and enter's result is not checked.
        m_pCurrentState = s;
        s.enter(_type, data);
        
        // 状态同步
        if (CommonConstants.isServer)
        {
            return true;
        }

        if (!m_pCurrentState.m_PlayerStateMgr.m_player.canControl())
        {
            return true;
        }

        // The server, and players this client does not control, send nothing; only the local
        // player's changes go out, with its id and the new type.
        M4v4ClientMsgChangeState.getMe().SendState(m_pCurrentState.m_PlayerStateMgr.m_player.m_playid, _type);
        return true;
	}
	
	//不是真正改变状态，但是有enter的效果
    public bool ChangeStateEx(e_play_State_type _type, object data = null)
	{
        basePlayerState_4v4 s = getState(_type);
		if (s == null)
			return false;
		
		if (m_pCurrentState != null)
		{
			// The exit result is ignored, so even a refusing state such as death is left.
			bool b = m_pCurrentState.exit(_type, data);
		}
		
		
		s.enter(_type, data);
		m_pCurrentState = s;
		return true;
	}

    //循环执行
	public virtual void loop()
	{
		if (m_pCurrentState != null)
			m_pCurrentState.loop();

        for (int i = 0; i < m_baseStateMap.Count; ++i )
        {
            m_baseStateMap.getDataByIndex(i).loopAllTime();
        }
    }
}
