/*
 * Holds one instance of each shark state in a map keyed by its m_type, and tracks which one is
 * current. The constructor fills the map and enters e_MoveLeft. BossShark then calls loop every
 * Update, which runs the current state's loop followed by BossShark.CheckState. ChangeState lets
 * the old state's exit veto a change before the new state's enter runs. ChangeStateEx and
 * setCurState go ahead without that veto.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class SharkStateMgr
{
    //当前正在执行的动作
    public BaseSharkState m_pCurrentState;

    //key,是自定义的E_SharkState，在方法中复制给了value
    public Dictionary<E_SharkState, BaseSharkState> m_baseStateMap = new Dictionary<E_SharkState, BaseSharkState>();
    //state栈
    public Stack<BaseSharkState> m_stateStack = new Stack<BaseSharkState>();

    public BossShark m_BossShark;

    public SharkStateMgr(BossShark _BossShark)
    {
        m_BossShark = _BossShark;
        init();
    }

    public void init()
    {
        //将所有动作类型对象添加到状态dictionary中
        //将动作状态与动作对象 一一对应起来
        this.addState(new SharkAi_MoveLeft(this));
        this.addState(new SharkAi_MoveRight(this));
        this.addState(new SharkAi_EndDown(this));
        this.addState(new SharkAi_LeftUp(this));
        this.addState(new SharkAi_RightUp(this));
        this.addState(new SharkAi_RightDown(this));
        this.addState(new SharkAi_LeftDown(this));

        //默认状态
        ChangeState(E_SharkState.e_MoveLeft);

    }

    //添加到AI控制器中
    public void addState(BaseSharkState s)
    {
        // A later state with the same m_type replaces the earlier one.
        m_baseStateMap[s.m_type] = s;
    }

    //从Dict中获取AI状态
    public BaseSharkState getState(E_SharkState t)
    {
        BaseSharkState bState;
        // An unknown type gives null, and every caller here treats that as failure.
        m_baseStateMap.TryGetValue(t, out bState);
        return bState;
    }

    public BaseSharkState getCurState()
    {
        return m_pCurrentState;
    }

    public E_SharkState getCurStateType()
    {
        // This assumes a current state exists. The constructor guarantees it by entering
        // e_MoveLeft.
        return m_pCurrentState.m_type;
    }

    /// <summary>
    /// Enters the state without calling the old state's exit. The new state becomes current only
    /// after its enter has run.
    /// </summary>
    public bool setCurState(E_SharkState _type, object data = null)
    {
        BaseSharkState curState = getState(_type);
        if (curState == null)
        {
            return false;
        }
        curState.enter(_type, data);
        m_pCurrentState = curState;
        return true;
    }

    public bool ChangeState(E_SharkState _type, object data = null)
    {
        BaseSharkState curState = getState(_type);
        if (curState == null)
        {
            return false;
        }
        if (m_pCurrentState != null)
        {
            //退出上一个状态
            bool bExit = m_pCurrentState.exit(_type, data);
            // Base exit refuses when the target equals the current type. In that case nothing
            // changes and the method returns false.
            if (!bExit)
            {
                return false;
            }
        }

        // The new state is made current before its enter runs, so anything enter triggers already
        // sees the new type.
        m_pCurrentState = curState;
        curState.enter(_type, data);
        return true;
    }

    //若改成强制，会很有可能产生内存泄漏，尽量改变状态
    public bool ChangeStateEx(E_SharkState _type, object data = null)
    {
        BaseSharkState curState = getState(_type);
        if (curState == null)
        {
            return false;
        }
        if (m_pCurrentState != null)
        {
            //退出上一个状态
            bool bExit = m_pCurrentState.exit(_type, data);
        }
        // Here the exit result is ignored, and enter runs before the state becomes current.
        curState.enter(_type, data);
        m_pCurrentState = curState;
        return true;
    }

    public void loop()
    {
        // Does nothing until a state is set. CheckState runs only after a state loop.
        if (m_pCurrentState != null)
        {
            m_pCurrentState.loop();
            m_BossShark.CheckState();
        }
    }
}
