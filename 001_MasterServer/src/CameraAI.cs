/*
 * Client-side camera hub: it owns a CameraStateMgr and passes its LateUpdate and FixedUpdate ticks
 * to it, and the states call back into Shake and Follow. On the server every entry point returns
 * at once, apart from Start and the mode check in Follow.
 */
using UnityEngine;

public class CameraAI : Singleton<CameraAI>
{
	[HideInInspector]
	public ScreenShake m_ScreenShake;
	[HideInInspector]
	public CameraFollow m_CameraFollow;
	[HideInInspector]
	public CameraStateMgr m_CameraStateMgr;

    public bool m_IsCameraNeedFollow = false;
	// Use this for initialization
	void Start ()
	{
		// This instance is passed in so the states can reach ScreenShake and CameraFollow through
		// it.
		m_CameraStateMgr = new CameraStateMgr (getMe());
		m_ScreenShake = ScreenShake.getMe ();
		m_CameraFollow = CameraFollow.getMe ();
	}
	
    public void Shake(float SharkeSize, float SharkTime)
    {
        if (CommonConstants.isServer)
        {
            return;
        }

        m_ScreenShake.StartSharke(SharkeSize, SharkTime);
    }

	public void Follow()
	{
        // Following happens only when m_IsCameraNeedFollow is set and the mode is Home or
        // DaLuanDou.
        if (m_IsCameraNeedFollow)
        {
            switch (xj_GameManager.getMe().GetMode())
            {
                case GameMode.Home:
                    m_CameraFollow.Follow();
                    break;
                case GameMode.DaLuanDou:
                    m_CameraFollow.Follow();
                    break;
                default:
                    break;
            }
        }
	}

	void LateUpdate()
	{
        if (CommonConstants.isServer)
        {
            return;
        }
		// Builds the manager if LateUpdate runs before Start has created it.
		if(m_CameraStateMgr == null)
		{
			m_CameraStateMgr = new CameraStateMgr (getMe());
		}
		if (m_CameraStateMgr != null) 
		{
			m_CameraStateMgr.Update_loop ();
		}
	}

	void FixedUpdate()
	{
        if (CommonConstants.isServer)
        {
            return;
        }
		if(m_CameraStateMgr != null)
		{
			m_CameraStateMgr.FixUpdate_loop ();
		}
	}
}
