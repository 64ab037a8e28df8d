/*
 * State machine for the boss. It holds one instance per E_TortoiseState plus the current state,
 * and BossTortoise calls loop every Update. ChangeState records the outgoing state on the incoming
 * one, lets the outgoing state's exit veto the switch, then makes the new state current and enters
 * it. setCurState and ChangeStateEx switch without that veto and without recording the previous
 * state.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Boss乌龟状态机管理器
/// </summary>
public class TortoiseStateMgr
{
    /// <summary>
    /// 当前状态
    /// </summary>
    public BaseTortoiseState m_pCurrentState;

    /// <summary>
    /// addState keys by m_type, so adding a second state of the same type replaces the first.
    /// </summary>
    public Dictionary<E_TortoiseState, BaseTortoiseState> m_baseStateMap = new Dictionary<E_TortoiseState, BaseTortoiseState>();


    //敌人状态
    public BossTortoise m_BossTortoise;
    public TortoiseStateMgr(BossTortoise _BossTortoise)
    {
        m_BossTortoise = _BossTortoise;
        init();
    }
    public void init()
    {
        addState(new TortoiseAi_Idle(this));
        addState(new TortoiseAi_MoveLeft(this));
        addState(new TortoiseAi_MoveRight(this));
        addState(new TortoiseAi_Attack(this));
        // No state is current yet, so no exit runs; MoveLeft's enter sets scale and sound on the
        // boss.
        ChangeState(E_TortoiseState.e_MoveLeft);
    }


    public void addState(BaseTortoiseState s)
    {
        m_baseStateMap[s.m_type] = s;
    }

    public BaseTortoiseState getState(E_TortoiseState t)
    {
        BaseTortoiseState ret;
        m_baseStateMap.TryGetValue(t, out ret);
        return ret;
    }

    public BaseTortoiseState getCurState()
    {
        return m_pCurrentState;
    }

    public E_TortoiseState getCurStateType()
    {
        // Throws if no state is current. After init one always is.
        return m_pCurrentState.m_type;
    }

    /// <summary>
    /// Skips exit and m_LastState, and enters before assigning the current state.
    /// </summary>
    public bool setCurState(E_TortoiseState _type, System.Object data = null)
    {
        BaseTortoiseState s = getState(_type);
        if (s == null)
        {
            return false;
        }

        s.enter(_type, data);

        this.m_pCurrentState = s;

        return true;
    }
    public bool ChangeState(E_TortoiseState _type, System.Object data = null)
    {
        BaseTortoiseState s = getState(_type);
        if (s == null)
        {
            return false;
        }

        if (this.m_pCurrentState != null)
        {
            // Recorded before exit runs, so it stays set even if the switch is vetoed. The base
            // exit vetoes a request whose type equals the current state's own type.
            s.m_LastState = this.m_pCurrentState;
            bool e = this.m_pCurrentState.exit(_type, data);
            if (e == false)
            {
                return false;
            }
        }

        // Made current before enter, so code run from enter sees the new state as current.
        this.m_pCurrentState = s;
        s.enter(_type, data);

        return true;
    }


    public bool ChangeStateEx(E_TortoiseState _type, System.Object data = null)
    {
        BaseTortoiseState s = getState(_type);
        if (s == null)
        {
            return false;
        }

        if (this.m_pCurrentState != null)
        {
            // The exit result is ignored here, so same-type transitions are not refused.
            this.m_pCurrentState.exit(_type, data);
        }

        s.enter(_type, data);

        this.m_pCurrentState = s;
        return true;
    }
    public void loop()
    {
        if (m_pCurrentState != null)
        {
            m_pCurrentState.loop();
        }
    }
}
