/*
 * Wraps the GCloud Voice engine for real-time team voice in DaLuanDou matches. Init creates the
 * engine lazily and only proceeds on a client in that mode; it subscribes the room callbacks and
 * joins a team room named after the current room id. Each mic or speaker toggle sets its flag and
 * calls Init first, so the first toggle brings the engine up. Update polls the engine every frame
 * and pause and resume follow the app. Shutdown or OnDestroy quit the room, and OnDestroy drops
 * the subscriptions (as OnExitRoom does once a quit completes while the manager lives).
 */
using gcloud_voice;
using System;
using UnityEngine;

public class GvoiceMgr_DaLuanDou : Singleton<GvoiceMgr_DaLuanDou> {

    /// <summary>
    /// Public toggles that the Gvoice buttons read to pick their sprites; each is set before the
    /// engine call, whatever that call returns.
    /// </summary>
    public bool m_MicIsOpen;
    public bool m_SpeakerIsOpen;

    private IGCloudVoice m_voiceengine;
    private string roomName = string.Empty;

    const string appId = "YOUR_GVOICE_APP_ID";
    const string appKey = "YOUR_GVOICE_APP_KEY";

    public void Start()
    {
        // Keeps the manager, and with it the engine and room membership, alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }
    private void Update()
    {
        if (m_voiceengine != null)
        {
            m_voiceengine.Poll();
        }
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        if (m_voiceengine == null)
        {
            return;
        }
        if (pauseStatus)
        {
            m_voiceengine.Pause();
        }
        else
        {
            m_voiceengine.Resume();
        }
    }

    public void Shutdown()
    {
        ExitRoom();
        Destroy(gameObject);
    }

    public void Init()
    {
        // Repeated calls reuse the one engine, so the callbacks are subscribed and the room joined
        // only once.
        if (m_voiceengine != null)
        {
            return;
        }
        if (xj_GameManager.getMe().GetMode() != GameMode.DaLuanDou)
        {
            return;
        }
        if (CommonConstants.isServer)
        {
            return;
        }
        roomName = pClientRoomMgr.getMe().m_roomId;
        m_voiceengine = GCloudVoice.GetEngine();
        // The player's play id becomes the engine's user id, so Account.setPlayId must have run
        // first; otherwise the id is -1.
        m_voiceengine.SetAppInfo(appId, appKey, Account.getMe().getPlayId().ToString());
        m_voiceengine.Init();
        m_voiceengine.OnJoinRoomComplete += OnJoinRoom;
        m_voiceengine.OnQuitRoomComplete += OnExitRoom;
        m_voiceengine.OnMemberVoice += OnMemberVoice;
        JoinRoom();
    }

    public void OpenMic()
    {
        m_MicIsOpen = true;
        Init();
        int code = m_voiceengine.OpenMic();
        Debug.Log("打开麦克风,延迟" + code);
    }
    public void CloseMic()
    {
        m_MicIsOpen = false;
        Init();
        int code = m_voiceengine.CloseMic();
        Debug.Log("关闭麦克风,延迟" + code);
    }

    public void OpenSpeaker()
    {
        m_SpeakerIsOpen = true;
        Init();
        int code = m_voiceengine.OpenSpeaker();
        Debug.Log("打开扬声器,延迟" + code);
    }
    public void CloseSpeaker()
    {
        m_SpeakerIsOpen = false;
        Init();
        int code = m_voiceengine.CloseSpeaker();
        Debug.Log("关闭扬声器,延迟" + code);
    }

    public void JoinRoom()
    {
        m_voiceengine.SetMode(GCloudVoiceMode.RealTime);
        // 15000 is the join timeout in milliseconds; the actual result arrives later through
        // OnJoinRoom.
        int code = m_voiceengine.JoinTeamRoom(roomName, 15000);
        Debug.Log("准备加入语音房间：" + roomName + "，延迟" + code);
    }
    public void ExitRoom()
    {
        if (m_voiceengine == null)
        {
            return;
        }
        int code = m_voiceengine.QuitRoom(roomName, 6000);
        Debug.Log("准备退出语音房间：" + roomName + "，延迟" + code);
    }

    private void OnJoinRoom(IGCloudVoice.GCloudVoiceCompleteCode code, String roomName, int memberID)
    {
        Debug.Log(String.Format("加入房间 --->, 房间名: {0}, 成员ID: {1}", roomName, memberID));
    }

    private void OnExitRoom(IGCloudVoice.GCloudVoiceCompleteCode code, String roomName, int memberID)
    {
        Debug.Log(String.Format("退出房间 --->, 房间名: {0}, 成员ID: {1}", roomName, memberID));
        m_voiceengine.OnJoinRoomComplete -= OnJoinRoom;
        m_voiceengine.OnQuitRoomComplete -= OnExitRoom;
        m_voiceengine.OnMemberVoice -= OnMemberVoice;
    }

    private void OnMemberVoice(int[] members, int count)
    {
        Debug.Log("收到语音消息");
    }

    void OnDestroy()
    {
        ExitRoom();
        if (m_voiceengine != null)
        {
            m_voiceengine.OnJoinRoomComplete -= OnJoinRoom;
            m_voiceengine.OnQuitRoomComplete -= OnExitRoom;
            m_voiceengine.OnMemberVoice -= OnMemberVoice;
        }
    }
}
