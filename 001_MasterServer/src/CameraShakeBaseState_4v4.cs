/*
 * Defines the camera state types and their base class. Each state keeps its type and owning
 * manager, and the manager drives it through enter, exit and loop.
 */
using UnityEngine;

public enum CameraShakeState
{
    e_NOTHING = 0
	,e_Follow
	,e_Shake
    ,NUM
}


public class CameraShakeBaseState_4v4
{
    public CameraShakeState m_type;
    public CameraStateMgr_4v4 m_CameraStateMgr;


    public CameraShakeBaseState_4v4(CameraStateMgr_4v4 _CameraShakeMgr)
    {
        m_CameraStateMgr = _CameraShakeMgr;
    }

    /// <summary>
    /// 进入特定mode时会调用的接口，外面需要保证在应用其他mode之前要把这个mode给exit掉
    /// </summary>
    public virtual bool enter(CameraShakeState _type, Vector3 vec, float shakeSize, float shakeTime)
    {
        return (true);
    }
    /// <summary>
    /// 退出特定mode时会调用的接口
    /// </summary>
    public virtual bool exit(CameraShakeState _type, object data)
    {
        // Refuses a switch to the type this state already has, so ChangeState cannot re-enter the
        // current state.
        if (m_type == _type)
        {
            return (false);
        }
        return (true);
    }
    /// <summary>
    /// 帧循环
    /// </summary>
    public virtual bool loop()
    {

        return (true);
    }
}
