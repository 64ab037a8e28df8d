/*
 * Keeps one instance per camera state in a map keyed by type and tracks which one is current.
 * Construction registers Shake and Follow and enters Follow, so a current state exists from then
 * on. ChangeState runs the old state's exit, which vetoes a switch to the same type, before
 * entering the new state. The frame hooks run loop only for Follow in LateUpdate and only for
 * Shake in FixedUpdate.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraStateMgr_4v4
{
    public CameraShakeBaseState_4v4 m_pCurrentState;
    public CameraAI_4v4 m_CameraAI;

    public Dictionary<CameraShakeState, CameraShakeBaseState_4v4> m_baseStateMap = new Dictionary<CameraShakeState, CameraShakeBaseState_4v4>();

    public CameraStateMgr_4v4(CameraAI_4v4 CameraAI)
    {
        m_CameraAI = CameraAI;
        Init();
    }

    private void Init()
    {
        addState(new Camera_Ai_Shake_4v4(this));
        addState(new Camera_Ai_Follow_4v4(this));

        ChangeState(CameraShakeState.e_Follow, Vector3.zero, 0, 0);
    }


    #region basestate
    public void addState(CameraShakeBaseState_4v4 s)
    {
        // A second state with the same type replaces the first.
        m_baseStateMap[s.m_type] = s;
    }
    public CameraShakeBaseState_4v4 getState(CameraShakeState t)
    {
        CameraShakeBaseState_4v4 r;
        // An unknown type gives null, which every switching method treats as failure.
        m_baseStateMap.TryGetValue(t, out r);
        return r;
    }

    public CameraShakeBaseState_4v4 getCurState()
    {
        return m_pCurrentState;
    }
    public CameraShakeState getCurStateType()
    {
        // Assumes a current state exists, which Init ensures after construction.
        return (m_pCurrentState.m_type);
    }

    public CameraShakeState getCurStateType_beiji()
    {
        return m_pCurrentState.m_type;
    }

    /// <summary>
    /// 设置状态，不给内建模块使用
    /// </summary>
    public bool setCurState(CameraShakeState _type, Vector3 data, float a, float b)
    {
        // Enters the new state without exiting the current one, so the same-type veto does not
        // apply.
        CameraShakeBaseState_4v4 state = getState(_type);
        if (state == null)
        { return false; }

        state.enter(_type, data, a, b);

        m_pCurrentState = state;
        return true;
    }




    /// <summary>
    /// 转换状态，外部调用如果行为不合法
    /// </summary>
    /// <param name="_type"></param>
    /// <returns></returns>
    public bool ChangeState(CameraShakeState _type, Vector3 data, float shakeSize, float shakeTime)
    {
        CameraShakeBaseState_4v4 state = getState(_type);
        if (state == null)
        { return false; }
        if (m_pCurrentState != null)
        {
            // Asking for the current type, such as Shake while already shaking, returns false and
            // changes nothing.
            bool rst = m_pCurrentState.exit(_type, (object)data);
            if (!rst)
            {
                return false;
            }
        }
        // Unlike ChangeStateEx, the current state is set before enter runs.
        m_pCurrentState = state;
        state.enter(_type, data, shakeSize, shakeTime);
        return true;
    }

    public bool ChangeStateEx(CameraShakeState _type, Vector3 data, float a, float b)
    {
        CameraShakeBaseState_4v4 state = getState(_type);
        if (state == null)
        { return false; }
        if (m_pCurrentState != null)
        {
            // The result of exit is ignored here, so the same state can be entered again, for
            // example to restart a shake.
            m_pCurrentState.exit(_type, (object)data);
        }
         
        state.enter(_type, data, a, b);
        m_pCurrentState = state;
        return true;
    }
    public virtual void Update_loop()
    {
        if (m_pCurrentState != null && m_pCurrentState.m_type == CameraShakeState.e_Follow)
        {
            m_pCurrentState.loop();
        }
    }

    public virtual void FixUpdate_loop()
    {
        if(m_pCurrentState != null && m_pCurrentState.m_type == CameraShakeState.e_Shake)
        {
            m_pCurrentState.loop();
        }
    }
    #endregion
}
