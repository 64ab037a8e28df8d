/*
 * Client side of the connection to a room server. connectPServer with host strings pings the WAN
 * address. Onp2pPingBtnback then chooses the WebSocket relay (m_iszhongzuan) for slow pings, or a
 * direct Lidgren connection through connectPServerEx. loop runs every frame: it enforces a
 * 3-second connect timeout and polls Lidgren messages, sending status changes to onConnectedOk or
 * onDisconnected and data to clientMsgMgr. The connection state lives in this singleton's fields
 * and is shared with clientMsgMgr.
 */
using UnityEngine;
using Lidgren.Network;
using System.Net;

internal class pClientMgr
{
    private static pClientMgr g_pClientMgr = null;
    public NetClient m_p2pNetClient = null;
    public NetConnection m_connectPServer = null;
    public bool m_uistop = false;
    IPEndPoint m_hostport_wan = null;
    IPEndPoint m_hostport_lan = null;
    private bool m_isConnectedWan = false;
    /// <summary>
    /// connectPServer resets these two flags to choose which endpoint connectPServerEx tries next.
    /// </summary>
    private bool m_isConnectedLan = true;
    bool startlink = false;
    float time = 0;
    public bool m_iszhongzuan = false;
    private static long g_socketid;
    private static OnPrompt2Btnback pu;
    public pClientMgr()
    {
    }
    public static pClientMgr getMe()
    {
        if (g_pClientMgr == null)
        {
            g_pClientMgr = new pClientMgr();
        }
        return g_pClientMgr;
    }
    /// <summary>
    /// Any existing client is disconnected, stopped and cleared, and the message handlers are
    /// reset. m_uistop is kept so onDisconnectedDaLuanDou can skip its message box.
    /// </summary>
    public void shutdown(bool uistop)
    {
        m_uistop = uistop;
        clientMsgLogin.getMe().m_islogin_pclient = false;
        if (pClientMgr.getMe().m_p2pNetClient != null)
        {
            pClientMgr.getMe().m_p2pNetClient.Disconnect("bye");
            pClientMgr.getMe().m_p2pNetClient.stop();
            pClientMgr.getMe().m_p2pNetClient = null;
        }
        m_connectPServer = null;
        clientMsgMgr.getMe().shutdown();
    }
    public void connectPServer(IPEndPoint hostport_wan, IPEndPoint hostport_lan)
    {
        startlink = true;
        time = 0;
        m_hostport_wan = hostport_wan;
        m_hostport_lan = hostport_lan;
        m_isConnectedWan = false;
        // With the LAN flag already true, the first connectPServerEx call uses the WAN endpoint.
        // The next call skips LAN and goes straight to login.
        m_isConnectedLan = true;
        connectPServerEx();
    }

    public bool connectPServerEx()
    {
        IPEndPoint hostport = null;
        if (!m_isConnectedWan)
        {
            hostport = m_hostport_wan;
            m_isConnectedWan = true;
        }
        else if (!m_isConnectedLan)
        {
            hostport = m_hostport_lan;
            m_isConnectedLan = true;
        }
        else
        {
            // When no endpoint is left to try, it logs in and returns false without creating a
            // client.
            clientMsgLogin.getMe().login();
            return false;
        }
        logMgr.log("connect pServer ip: " + hostport.Address);
        logMgr.log("connect pServer port: " + hostport.Port);
        // The previous client is torn down before the new one replaces it.
        shutdown(false);
        NetPeerConfiguration config = new NetPeerConfiguration("chat");
        config.EnableMessageType(NetIncomingMessageType.UnconnectedData);
        // Auto flush is off, so sends must call FlushSendQueue, as clientMsgMgr.sendMsgToPServer
        // does.
        config.AutoFlushSendQueue = false;
        config.ConnectionTimeout = 25;
        getMe().m_p2pNetClient = new NetClient(config);
        getMe().m_p2pNetClient.Start();
        NetOutgoingMessage hail = getMe().m_p2pNetClient.CreateMessage("This is the hail message");
        getMe().m_connectPServer = getMe().m_p2pNetClient.Connect(hostport, hail);
        getMe().createClientSocket(getMe().m_connectPServer);
        return true;
    }
    public void connectPServer(string host_wan, int port_wan, string host_lan, int port_lan)
    {
        m_host_wan = host_wan;
        m_port_wan = port_wan;
        m_host_lan = host_lan;
        m_port_lan = port_lan;
        ui_netConnecting.setString("连接房间中...", null);
        logMgr.log("开始连接服务器:" + host_wan + ":" + port_wan);
        ping(host_wan, port_wan, host_lan, port_lan);
    }
    void ping(string host_wan, int port_wan, string host_lan, int port_lan)
    {
        // On IPv6 the ping is skipped and 1500 is reported, which is above 300, so IPv6 always
        // uses the relay.
        if (GetNetStyle.IsIpv6())
        {
            Onp2pPingBtnback(1500);
            return;
        }
        p2pPing.getMe().ping(host_wan, port_wan, Onp2pPingBtnback,false);
    }
    string m_host_wan;
    int m_port_wan;
    string m_host_lan;
    int m_port_lan;
    public void Onp2pPingBtnback(long pingnum)
    {
        logMgr.log("ping ..."+pingnum);
        // A ping above 300, for example 450, selects the relay. A ping of 120 connects directly to
        // the WAN and LAN endpoints stored by connectPServer.
        if (pingnum>(300))
        {
            m_iszhongzuan = true;
            NetPeerConfiguration config = new NetPeerConfiguration("chat");
            // This NetClient is never started or connected. It only makes m_p2pNetClient non-null,
            // which clientMsgMgr's Update and handle require before they do any work.
            getMe().m_p2pNetClient = new NetClient(config);
            pclient.webSocketClient.getMe().connent();
        }
        else
        {
            m_iszhongzuan = false;
            connectPServer(NetPeer.GetNetEndPoint(m_host_wan, m_port_wan), NetPeer.GetNetEndPoint(m_host_lan, m_port_lan));
        }
    }
    public void onConnectedOk(NetIncomingMessage inc)
    {
        startlink = false;
        time = 0;
        logMgr.log("链接pServer ok!");
        // Relay login also sends the play id and the stored WAN host and port.
        if (m_iszhongzuan)
        {
            clientMsgLoginZZ.getMe().login(Account.getMe().getPlayId(),m_host_wan, m_port_wan);
        }
        else
        {
            clientMsgLogin.getMe().login();
        }
    }
    public void onDisconnected_ws()
    {
    }
    /// <summary>
    /// This applies only in DaLuanDou mode, and not after a shutdown(true). The message text and
    /// the OK action that shuts the room down are set only while playerwebsocketMgr is connected.
    /// </summary>
    public void onDisconnectedDaLuanDou()
    {
        if (Singleton<xj_GameManager>.getMe().GetMode() == GameMode.DaLuanDou)
        {
            if (m_uistop)
            {
                return;
            }
            ui_messageBox2.ShowOrHide(true);
            if (MasterServer.playerwebsocketMgr.getMe().m_isconnect)
            {
                ui_messageBox2.getMe().setString("与房间断开连接，将返回大厅");
                ui_messageBox2.getMe().setCallBackFunc_ok(delegate
                {
                    Singleton<pClientRoomMgr>.getMe().shutdown(false);
                });
            }
        }
    }
    public void onDisconnected(NetIncomingMessage inc)
    {
        onDisconnectedDaLuanDou();
        if (Singleton<xj_GameManager>.getMe().GetMode() == GameMode.Home)
        {
            // inc can be null, and then a default failure message is shown. Otherwise the reason
            // string is read from the status message.
            string result = inc != null ? inc.ReadString() : "连接房间失败！请尝试切换wifi,或使用4G。";
            // The literal timeout reason is replaced with a different user message.
            if ("Connection timed out" == result)
            {
                result = "房间已满。请重试！";
            }
            ui_messageBox2.getMe().setString(result);
            ui_netConnecting.ShowOrHide(false);

            if (getMe().m_p2pNetClient == null)
            {
                return;
            }
            logMgr.log("链接pServer error! ");
        }
    }
    public void loop()
    {
        // In relay mode this skips both the timeout and Lidgren polling. Relay traffic is pumped
        // by clientMsgMgr.Update.
        if (m_iszhongzuan)
        {
            return;
        }
        if (startlink)
        {
            time += Time.deltaTime;
            // startlink is cleared by onConnectedOk. If it has not been cleared within 3 seconds
            // of Time.deltaTime, the client is shut down and a failure message is shown.
            if (time > 3)
            {
                startlink = false;
                time = 0;
                shutdown(false);
                ui_netConnecting.ShowOrHide(false);
                ui_messageBox2.getMe().setString("连接房间失败！请尝试切换wifi,或使用4G。");
            }
        }
        if (m_p2pNetClient != null)
        {
            NetIncomingMessage msg;
            // m_p2pNetClient is checked again on each pass because a handler may call shutdown and
            // clear it while messages are being drained.
            while (m_p2pNetClient != null && (msg = m_p2pNetClient.ReadMessage()) != null)
            {
                switch (msg.MessageType)
                {
                    case NetIncomingMessageType.DebugMessage:
                    case NetIncomingMessageType.ErrorMessage:
                    case NetIncomingMessageType.WarningMessage:
                    case NetIncomingMessageType.VerboseDebugMessage:
                        logMgr.log("debug:"+msg.ReadString());
                        break;
                    case NetIncomingMessageType.StatusChanged:
                        // handle connection status messages
                        NetConnectionStatus status = (NetConnectionStatus)msg.ReadByte();
                        if (status == NetConnectionStatus.Connected)
                        {
                            onConnectedOk(msg);
                        }
                        if (status == NetConnectionStatus.Disconnected)
                        {
                            onDisconnected(msg);
                        }
                        break;
                    case NetIncomingMessageType.Data:
                        // handle custom messages
                        clientMsgMgr.getMe().handle(msg);
                        break;
                    default:
                        break;
                }
            }
        }
    }
    void createClientSocket(NetConnection _NetConnection)
    {
    }
}
