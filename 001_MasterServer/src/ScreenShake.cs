/*
 * Shakes this object with DOTween and, when the shake ends, sets the camera state machine back to
 * follow.
 */
using UnityEngine;
using DG.Tweening;

public class ScreenShake : Singleton<ScreenShake>
{
	public void StartSharke(float sharkeSize,float sharkTime)
    {
        // Shakes on X and Y only, with 10 vibrations, 90 randomness and no snapping.
        transform.DOShakePosition(sharkTime, new Vector3(sharkeSize, sharkeSize, 0f), 10, 90, false).
            OnComplete(OnShakeCallback);
	}

	private void OnShakeCallback()
	{
        CameraAI.getMe().m_CameraStateMgr.ChangeState(CameraShakeState.e_Follow, Vector3.zero, 0f, 0f);
	}
}
