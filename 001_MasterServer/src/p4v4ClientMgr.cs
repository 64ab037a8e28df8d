using System.Net;
using Lidgren.Network;
using UnityEngine;
using MasterServer;

/// <summary>
/// Unity singleton that connects this client to the 4v4 room server and pumps its network traffic.
/// connect4V4Server stores the endpoints and room id and measures ping. The ping result picks
/// either a websocket relay or a direct Lidgren connection to the WAN endpoint. Each frame, Update
/// reads incoming Lidgren messages in loop, passes status changes to the connect and disconnect
/// callbacks and data to p4v4ClientMsgMgr, and then lets that manager flush its queued sends.
/// shutdown tears down the client, resets the message and room managers and destroys this object.
/// </summary>
class p4v4ClientMgr : Singleton<p4v4ClientMgr>
{
    public NetClient m_p2pNetClient = null;
    public NetConnection m_connectPServer = null;
    /// <summary>
    /// Set by shutdown and checked in onDisconnected. When true, the disconnect message box is
    /// suppressed.
    /// </summary>
    public bool m_uistop = false;
    IPEndPoint m_hostport_wan = null;
    IPEndPoint m_hostport_lan = null;
    /// <summary>
    /// These flags mark which endpoint has been tried. LAN starts as true, so connectPServerExEx
    /// picks WAN on the first attempt.
    /// </summary>
    bool m_isConnectedWan = false;
    bool m_isConnectedLan = true;
    public int roomid;
    /// <summary>
    /// True when the relay path was chosen. loop then skips Lidgren reads, and sendMsgToPServer
    /// sends through the websocket instead.
    /// </summary>
    public bool m_iszhongzuan = false;
    public string m_host_wan;
    public int m_port_wan;
    public string m_host_lan;
    public int m_port_lan;

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        loop();
        p4v4ClientMsgMgr.getMe().Update();
    }

    /// <summary>
    /// Order matters. The client is nulled before the managers are reset, so
    /// p4v4ClientMsgMgr.Update and handle bail out on their null-peer check. The GameObject is
    /// destroyed last.
    /// </summary>
    public void shutdown(bool uistop)
    {
        m_uistop = uistop;
        M4v4ClientMsgLogin.getMe().m_islogin = false;
        if (m_p2pNetClient != null)
        {
            m_p2pNetClient.Disconnect("bye");
            m_p2pNetClient.stop();
            m_p2pNetClient = null;
        }

        m_connectPServer = null;
        p4v4ClientMsgMgr.getMe().shutdown();
        p4v4ClientRoomMgr.getMe().shutdown();

        Destroy(Singleton<p4v4ClientMgr>.getMe().gameObject);
    }

    /// <summary>
    /// Only an empty WAN host aborts the call; the port and LAN values are not checked. The room id
    /// is sent before the ping starts.
    /// </summary>
    public void connect4V4Server(string host_wan, int port_wan, string host_lan, int port_lan, int id)
    {
        if (host_wan == string.Empty)
        {
            logMgr.log("ERROR connect4V4Server  :  " + host_wan + ":" + port_wan);
            return;
        }
        m_host_wan = host_wan;
        m_port_wan = port_wan;
        m_host_lan = host_lan;
        m_port_lan = port_lan;
        roomid = id;
        _4v4P_zipeiInfo.getMe().send(Singleton<p4v4ClientMgr>.getMe().roomid.ToString());
        logMgr.log("开始连接服务器:" + host_wan + ":" + port_wan);
        ping(host_wan, port_wan, host_lan, port_lan);
    }
    public void connect4v4Server(IPEndPoint hostport_wan, IPEndPoint hostport_lan)
    {

        m_hostport_wan = hostport_wan;
        m_hostport_lan = hostport_lan;
        m_isConnectedWan = false;
        m_isConnectedLan = true;

        connectPServerExEx();
    }

    /// <summary>
    /// A new NetClient is created on every call, with a 30-second connection timeout and
    /// unconnected data enabled. Connect returns at once, and the outcome arrives later as a
    /// StatusChanged message in loop.
    /// </summary>
    public bool connectPServerExEx()
    {
        IPEndPoint sendip = null;

        if (!m_isConnectedWan)
        {
            sendip = m_hostport_wan;
            m_isConnectedWan = true;
        }
        else if (!m_isConnectedLan)
        {
            sendip = m_hostport_lan;
            m_isConnectedLan = true;
        }

        logMgr.log("connect pServer ip: " + sendip.Address.ToString());
        logMgr.log("connect pServer port: " + sendip.Port);
        NetPeerConfiguration config = new NetPeerConfiguration("chat");
        config.EnableMessageType(NetIncomingMessageType.UnconnectedData);
        config.ConnectionTimeout = 30.0f;
        m_p2pNetClient = new NetClient(config);
        m_p2pNetClient.Start();


        NetOutgoingMessage hailMessage = m_p2pNetClient.CreateMessage("This is the hail message");
        m_connectPServer = m_p2pNetClient.Connect(sendip, hailMessage);
        return true;
    }

    public NetOutgoingMessage createOutMessage()
    {
        if (m_p2pNetClient != null)
        {
            return m_p2pNetClient.CreateMessage();
        }

        return null;
    }
    /// <summary>
    /// Under IPv6 no ping is measured and 1500 is passed on, which is above the 300 ms threshold,
    /// so the relay path is always used.
    /// </summary>
    void ping(string host_wan, int port_wan, string host_lan, int port_lan)
    {
        if (GetNetStyle.IsIpv6())
        {
            Onp2pPingBtnback(1500);
            return;
        }
        p2pPing.getMe().ping(host_wan, port_wan, new Onp2pPingBtnback(this.Onp2pPingBtnback), false);
    }

    public void Onp2pPingBtnback(long pingnum)
    {
        // For example, a 120 ms ping connects directly, while 450 ms switches to the websocket
        // relay.
        if (pingnum > 300)
        {
            m_iszhongzuan = true;
            NetPeerConfiguration config = new NetPeerConfiguration("chat");
            // This client is created but never started. It keeps m_p2pNetClient non-null, so the
            // message manager's null checks pass and there is a peer to call CreateMessage on.
            m_p2pNetClient = new NetClient(config);
            pclient.webSocketClient.getMe().connent();
        }
        else
        {
            m_iszhongzuan = false;
            connect4v4Server(NetPeer.GetNetEndPoint(m_host_wan, m_port_wan), NetPeer.GetNetEndPoint(m_host_lan, m_port_lan));
        }
    }
    /// <summary>
    /// Login goes through the relay login, with the WAN host and port, when in relay mode, and
    /// through the normal login otherwise.
    /// </summary>
    public void onConnectedOk(NetIncomingMessage inc)
    {
        logMgr.log("连接4v4房间服务器成功！");
        ui_netConnecting.setString("登录中...");
        if (Singleton<p4v4ClientMgr>.getMe().m_iszhongzuan == true)
        {
            M4v4ClientMsgLoginZZ.getMe().login(Account.getMe().getPlayId(), Singleton<p4v4ClientMgr>.getMe().m_host_wan, Singleton<p4v4ClientMgr>.getMe().m_port_wan);
        }
        else
        {
            M4v4ClientMsgLogin.getMe().login();
        }
    }

    static OnPrompt2Btnback gp;
    static OnPrompt2Btnback gq;
    static OnPrompt2Btnback gr;
    public void onDisconnected(NetIncomingMessage inc)
    {
        // In Home mode, a null client means shutdown already ran, so only the connecting UI is
        // hidden. Otherwise the client is shut down and the OK button sends the leave-waiting
        // message.
        if (Singleton<xj_GameManager>.getMe().GetMode() == GameMode.Home)
        {
            ui_netConnecting.ShowOrHide(false);

            if (m_p2pNetClient == null)
            {
                return;
            }

            logMgr.log("连接4v4房间服务器失败！");
            shutdown(true);

            ui_messageBox2.getMe().setString("您无法连接到房间服务器，将退出房间！");
            ui_messageBox2.getMe().setCallBackFunc_ok(() =>
            {
                MasterServer._4v4OutWaiting.getMe().send();
            });
        }
        else if (Singleton<xj_GameManager>.getMe().GetMode() == GameMode.M4v4)
        {
            // In M4v4 mode, a present ui_4v4Pipei sends the leave-waiting message on OK. Without
            // it, the exit message carries roomid. Both paths shut down and load the Home scene.
            if (ui_4v4Pipei.getMe() != null)
            {
                if (m_uistop == false)
                {
                    ui_messageBox2.getMe().setString("与房间断开连接，将返回大厅");
                    ui_messageBox2.getMe().setCallBackFunc_ok(() =>
                    {
                        MasterServer._4v4OutWaiting.getMe().send();
                        Singleton<p4v4ClientMgr>.getMe().shutdown(true);
                        Singleton<ScenesMgr>.getMe().chanageScene("返回大厅", "Home", E_SceneType.e_home_scene);
                    });
                }
            }
            else
            {
                if (m_uistop == false)
                {
                    ui_messageBox2.getMe().setString("与房间断开连接，将返回大厅");
                    ui_messageBox2.getMe().setCallBackFunc_ok(() =>
                    {

                        msg4v4PlayExit.getMe().send(Singleton<p4v4ClientMgr>.getMe().roomid.ToString());
                        Singleton<p4v4ClientMgr>.getMe().shutdown(true);
                        Singleton<ScenesMgr>.getMe().chanageScene("返回大厅", "Home", E_SceneType.e_home_scene);
                    });
                }
            }
        }

    }



    public void loop()
    {
        if (m_iszhongzuan)
        {
            return;
        }
        if (m_p2pNetClient != null)
        {
            NetIncomingMessage inc;
            // The null check is repeated on every pass because onDisconnected can call shutdown
            // and null the client partway through the loop. Without it, ReadMessage would throw.
            while (m_p2pNetClient != null && (inc = m_p2pNetClient.ReadMessage()) != null)
            {
                switch (inc.MessageType)
                {
                    case NetIncomingMessageType.VerboseDebugMessage:
                    case NetIncomingMessageType.DebugMessage:
                    case NetIncomingMessageType.WarningMessage:
                    case NetIncomingMessageType.ErrorMessage:
                        logMgr.log("debug:" + inc.ReadString());
                        break;

                    case NetIncomingMessageType.StatusChanged:
                        {
                            // A StatusChanged message begins with the new status as one byte.
                            NetConnectionStatus status = (NetConnectionStatus)inc.ReadByte();
                            if (status == NetConnectionStatus.Connected)
                            {
                                onConnectedOk(inc);
                            }
                            if (status == NetConnectionStatus.Disconnected)
                            {
                                onDisconnected(inc);
                            }
                        }
                        break;
                    case NetIncomingMessageType.Data:
                    case NetIncomingMessageType.UnconnectedData:
                        {     //服务器返回的数据

                            // Both connected and unconnected data go to the same dispatcher.
                            p4v4ClientMsgMgr.getMe().handle(inc);
                        }
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
