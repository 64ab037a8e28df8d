/*
 * Shakes this object's transform with DOTween at strength sharkeSize on x and y and none on z,
 * then returns the camera to Follow when the shake ends.
 */
using UnityEngine;
using DG.Tweening;

public class ScreenShake_4v4 : Singleton<ScreenShake_4v4>
{
    public void StartSharke(float sharkeSize, float sharkTime)
    {
        transform.DOShakePosition(sharkTime, new Vector3(sharkeSize, sharkeSize, 0), 10, 90, false).OnComplete(OnShakeCallback);
    }

    void OnShakeCallback()
    {
        Singleton<CameraAI_4v4>.getMe().m_CameraStateMgr.ChangeState(CameraShakeState.e_Follow, Vector3.zero, 0, 0);
    }
}
