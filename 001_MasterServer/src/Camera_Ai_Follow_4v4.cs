/*
 * Follow state: entering does nothing, and each LateUpdate the manager calls loop, which moves the
 * camera through CameraAI_4v4.Follow.
 */
using UnityEngine;

/// <summary>
/// 观察
/// </summary>
class Camera_Ai_Follow_4v4 : CameraShakeBaseState_4v4
{
    public Camera_Ai_Follow_4v4(CameraStateMgr_4v4 _CameraStateMgr)
        : base(_CameraStateMgr)
    {
        m_type = CameraShakeState.e_Follow;
    }
    public override bool enter(CameraShakeState _type, Vector3 data, float shakeSize, float shakeTime)
    {
        return true;
    }
    public override bool exit(CameraShakeState _type, object data)
    {
        return base.exit(_type, data);
    }

    public override bool loop()
    {
        // Following happens only while this state is current, so it pauses for the whole of a
        // shake.
        m_CameraStateMgr.m_CameraAI.Follow();
        return true;
    }
    
}
