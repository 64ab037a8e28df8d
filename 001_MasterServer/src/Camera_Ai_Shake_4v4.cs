/*
 * Shake state: entering starts a DOTween shake through CameraAI_4v4, and the tween's completion
 * switches the manager back to Follow. Its loop does nothing.
 */
using UnityEngine;

/// <summary>
/// 震动
/// </summary>
class Camera_Ai_Shake_4v4 : CameraShakeBaseState_4v4
{
    public Camera_Ai_Shake_4v4(CameraStateMgr_4v4 _CameraStateMgr)
        : base(_CameraStateMgr)
    {
        m_type = CameraShakeState.e_Shake;
    }
    public override bool enter(CameraShakeState _type, Vector3 vec, float shakeSize, float shakeTime)
    {
        // vec is ignored here; only the size and duration reach the shake.
        m_CameraStateMgr.m_CameraAI.Shake(shakeSize, shakeTime);
        return (true);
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
