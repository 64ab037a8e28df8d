/*
 * Runs the server side: Awake loads network settings and marks the process as server, and each
 * frame Update advances the lobby websocket and message handlers, then steps startup. loop_Init
 * waits for a lobby connection and a server ID, creates the P2P host once, connects it to the
 * master server, and after master login retries lobby login and room registration until login
 * succeeds.
 */
using UnityEngine;

class ServerMgr : Singleton<ServerMgr> {

    public void Awake()
    {
        CommonConstants.loadNet_Json();
        CommonConstants.isServer = true;
        DontDestroyOnLoad(this); // keeps the room id and the login-server loop through the wait scene it loads
    }
    void Update()
	{
		loop_Init();


        // lobby process
        MasterServer.websocketMgr.getMe().loop(Time.deltaTime);
        MasterServer.msgMgr.getMe().loop(Time.deltaTime);
	}
    public int m_runcount;
    public void exitloop()
    {
        return;
    }
    float m_time_loop = 0;
    public int m_roomId = -1;
    public int m_ServerId = -1;

    public void loop_Init() {
		if (MasterServer.loginLoginServer.getMe().m_islogin) {
			return;
		}
		if (!MasterServer.websocketMgr.getMe().m_connent) {
			return;
		}
		if (!MasterServer.msgGetServerID.getMe().m_isGetServerID) {
			return;
		}

		if (masterServer_P2PMgr.getMe().m_p2pNet == null) {
			PSERVER.pServerMgr.createP2PServer(false);

		}
		if (!PSERVER.masterSocketMgr.getMe().isConnect()) {
			PSERVER.masterSocketMgr.getMe().connectMasterServer(
					masterServer_P2PMgr.getMe().m_p2pNet,
					CommonConstants.Serverip_p2p, CommonConstants.getmasterServerPort_p2p());
			return;
		}

		if (!PSERVER.masterServerLogin.getMe().m_islogin) {
			return;
		}

        if (!MasterServer.loginLoginServer.getMe().m_islogin)
        {
            m_time_loop += Time.deltaTime;
            // The timer starts at zero, so the first retry comes only after more than 30 seconds
            // of waiting.
            if (m_time_loop > 30)
            {
                m_time_loop = 0;
                MasterServer.loginLoginServer.getMe().send("");
                MasterServer.RegRoomLoginServer.getMe().send(0);
            }
            return;
        }

	}

}
