/*
 * Base for the camera states, with enter, exit and loop hooks and m_type naming the state. The
 * shake state starts a screen shake on enter. The follow state drives CameraAI.Follow from its
 * loop.
 */
using UnityEngine;

public class CameraShakeBaseState
{
    public CameraShakeState m_type;
    public CameraStateMgr m_CameraStateMgr;
    public CameraShakeBaseState(CameraStateMgr _CameraShakeMgr)
    {
        m_CameraStateMgr = _CameraShakeMgr;
    }

    public virtual bool enter(CameraShakeState _type, Vector3 vec, float shakeSize, float shakeTime)
    {
        return true;
    }

    /// <summary>
    /// Returns false when asked to switch to this state's own type, so ChangeState will not
    /// re-enter the active state.
    /// </summary>
    public virtual bool exit(CameraShakeState _type, object data)
    {
        if (m_type == _type)
        {
            return false;
        }
        return true;
    }

    public virtual bool loop()
    {
        return true;
    }
}

class Camera_Ai_Shake : CameraShakeBaseState
{
    public Camera_Ai_Shake(CameraStateMgr _CameraStateMgr) : base(_CameraStateMgr)
    {
        m_type = CameraShakeState.e_Shake;
    }
    public override bool enter(CameraShakeState _type, Vector3 vec, float shakeSize, float shakeTime)
    {
        // The shake starts once, on entry; loop does nothing, and ScreenShake switches back to
        // follow when the tween ends.
        m_CameraStateMgr.m_CameraAI.Shake(shakeSize, shakeTime);
        return true;
    }

    public override bool exit(CameraShakeState _type, object data)
    {
        return base.exit(_type, data);

    }

    public override bool loop()
    {
        return true;
    }
}

class Camera_Ai_Follow : CameraShakeBaseState
{
    public Camera_Ai_Follow(CameraStateMgr _CameraStateMgr) : base(_CameraStateMgr)
    {
        m_type = CameraShakeState.e_Follow;
    }

    /// <summary>
    /// The position and shake values are ignored; following needs no setup on entry.
    /// </summary>
    public override bool enter(CameraShakeState _type, Vector3 data, float shakeSize,float shakeTime)
    {
        return true;
    }

    public override bool exit(CameraShakeState _type, object data)
    {
      return  base.exit(_type, data);
    }

    public override bool loop()
    {
        // Reached through Update_loop, so the camera follows in LateUpdate each frame while this
        // state is current.
        m_CameraStateMgr.m_CameraAI.Follow();
        return true;
    }
}
