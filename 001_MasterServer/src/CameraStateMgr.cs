/*
 * Holds one state per CameraShakeState type and tracks the current one; the constructor registers
 * shake and follow and enters follow. ChangeState asks the current state to exit first and stops
 * if it refuses. ChangeStateEx and setCurState switch either way. CameraAI ticks the current
 * state: follow in LateUpdate and shake in FixedUpdate.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraStateMgr
{
    public Dictionary<CameraShakeState, CameraShakeBaseState> m_baseStateMap =
        new Dictionary<CameraShakeState, CameraShakeBaseState>();

    public CameraShakeBaseState m_pCurrentState;

    public CameraAI m_CameraAI;

    public CameraStateMgr(CameraAI CameraAI)
    {
        m_CameraAI = CameraAI;

        Init();
    }

    void Init()
    {
        //相机摇晃
        addState(new Camera_Ai_Shake(this));
        //相机跟踪
        addState(new Camera_Ai_Follow(this));
        ChangeState(CameraShakeState.e_Follow, Vector3.zero, 0f, 0f);
    }

    public void addState(CameraShakeBaseState s)
    {
        // Assigning through the indexer replaces an earlier state of the same type instead of
        // throwing.
        m_baseStateMap[s.m_type] = s;
    }

    public CameraShakeBaseState getState(CameraShakeState t)
    {
        CameraShakeBaseState s;
        // An unregistered type gives null, which every caller here treats as failure.
        m_baseStateMap.TryGetValue(t, out s);
        return s;
    }

    public CameraShakeBaseState getCurState()
    {
        return m_pCurrentState;
    }

    /// <summary>
    /// Throws a NullReferenceException if no state is current.
    /// </summary>
    public CameraShakeState getCurStateType()
    {
        return m_pCurrentState.m_type;
    }

    public CameraShakeState getCurStateType_beiji()
    {
        return m_pCurrentState.m_type;
    }

    /// <summary>
    /// Enters the new state without calling exit on the old one, and sets it as current only after
    /// enter.
    /// </summary>
    public bool setCurState(CameraShakeState _type, Vector3 data, float shakeSize, float shakeTime)
    {
        CameraShakeBaseState s = getState(_type);
        if (s == null)
        {
            return false;
        }
        s.enter(_type, data, shakeSize, shakeTime);
        m_pCurrentState = s;
        return true;
    }

    public bool ChangeState(CameraShakeState _type, Vector3 data, float shakeSize,float shakeTime)
    {
        CameraShakeBaseState s = getState(_type);
        if (s == null)
        {
            return false;
        }

        // While following, ChangeState(e_Follow) is refused because exit sees the same type, but
        // ChangeState(e_Shake) goes ahead.
        if (m_pCurrentState != null)
        {
            bool r = m_pCurrentState.exit(_type, data);
            if (!r)
            {
                return false;
            }
        }
        // The new state becomes current before its enter runs.
        m_pCurrentState = s;
        s.enter(_type, data, shakeSize, shakeTime);
        return true;
    }

    public bool ChangeStateEx(CameraShakeState _type, Vector3 data, float shakeSize, float shakeTime)
    {
        CameraShakeBaseState s = getState(_type);
        if (s == null)
        {
            return false;
        }

        if (m_pCurrentState != null)
        {
            // The exit result is ignored, so this can re-enter the active state, for example
            // restart a shake during a shake.
            bool r = m_pCurrentState.exit(_type, data);
        }
        s.enter(_type, data, shakeSize, shakeTime);
        m_pCurrentState = s;
        return true;
    }

    /// <summary>
    /// Only the follow state loops here; the shake state's loop runs from FixUpdate_loop.
    /// </summary>
    public virtual void Update_loop()
    {
        if (m_pCurrentState != null)
        {
            if (m_pCurrentState.m_type == CameraShakeState.e_Follow)
            {
                m_pCurrentState.loop();
            }
        }

    }

    public virtual void FixUpdate_loop()
    {
        if (m_pCurrentState != null)
        {
            if (m_pCurrentState.m_type == CameraShakeState.e_Shake)
            {
                m_pCurrentState.loop();
            }
        }
    }
}
