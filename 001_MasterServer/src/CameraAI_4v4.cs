/*
 * Client-only hub for the camera. Start wires up the shake and follow singletons and builds the
 * state manager. LateUpdate then ticks the manager for following and FixedUpdate ticks it for
 * shaking. Follow and every frame callback return at once when CommonConstants.isServer is set.
 */
using UnityEngine;

public class CameraAI_4v4 : Singleton<CameraAI_4v4>
{
    [HideInInspector]
    public ScreenShake_4v4 m_ScreenShake;

    [HideInInspector]
    public CameraFollow_4v4 m_CameraFollow;

    [HideInInspector]
    public CameraStateMgr_4v4 m_CameraStateMgr;

    public bool m_IsCameraNeedFollow;


    // Use this for initialization
    void Start()
    {
        m_CameraStateMgr = new CameraStateMgr_4v4(Singleton<CameraAI_4v4>.getMe());
        m_ScreenShake = Singleton<ScreenShake_4v4>.getMe();
        m_CameraFollow = Singleton<CameraFollow_4v4>.getMe();
    }

    public void Shake(float SharkeSize, float SharkTime)
    {
        m_ScreenShake.StartSharke(SharkeSize, SharkTime);
    }

    /// <summary>
    /// Reached from the follow state's loop each LateUpdate. While m_IsCameraNeedFollow is false,
    /// the camera stays where it is.
    /// </summary>
    public void Follow()
    {
        if (CommonConstants.isServer)
        {
            return;
        }

        if (m_IsCameraNeedFollow)
            m_CameraFollow.Follow();
    }


    void LateUpdate()
    {
        if (CommonConstants.isServer)
        {
            return;
        }

        // Rebuilds the manager if it is missing; the new manager enters Follow while it is being
        // constructed.
        if(m_CameraStateMgr == null)
        {
            m_CameraStateMgr = new CameraStateMgr_4v4(Singleton<CameraAI_4v4>.getMe());
        }
        if (m_CameraStateMgr != null)
        {
            m_CameraStateMgr.Update_loop();
        }
    }

    void FixedUpdate()
    {
        if (CommonConstants.isServer)
        {
            return;
        }

        if (m_CameraStateMgr != null)
        {
            m_CameraStateMgr.FixUpdate_loop();
        }
    }

}
