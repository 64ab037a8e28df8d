/*
 * Runs the 4v4 game server inside a Unity scene. When IsServer is set, Start loads the network
 * settings and opens a Lidgren NetServer, then passes that peer to masterSocketMgr to connect to
 * the master server. Each Update does the following in order: runs the 4v4 handlers and player
 * send queues, drains the NetServer's incoming queue, ticks the websocket and master message
 * managers, and checks whether the room should be registered. Incoming Data goes first to
 * masterSocketMgr and, if it declines, to M4v4ServerMsgMgr. A disconnect that masterSocketMgr does
 * not claim becomes a player exit.
 */
using Lidgren.Network;
using MSCommon;
using PSERVER;
using System.Net.Sockets;
using UnityEngine;
using _4v4;

namespace Mode4v4
{
    internal class M4v4ServerMgr : Singleton<M4v4ServerMgr>
    {
        /// <summary>
        /// The server that clients connect to. createServerM4v4 creates or replaces it, and
        /// Net_Func and the message handlers read it through the singleton.
        /// </summary>
        public NetServer m_p2pNet_M4v4;//与客户端交互
        public NetConnection m_connectPServer;
        public NetConnection m_NetConnectionMasterServer;//和master交互

        /// <summary>
        /// Gates Start, Update, createServerM4v4 and OnApplicationQuit. It defaults to false, so it
        /// must be true before Start runs, because Start is the only place here that creates the
        /// server.
        /// </summary>
        public bool IsServer = false;

        public int m_roomId = -1;

        public int m_ServerId = -1;

        public M4v4ServerMgr()
        {
        }

        /// <summary>
        /// The order matters: the settings are loaded and CommonConstants.isServer is set before
        /// createServerM4v4 reads the port and master address from CommonConstants.
        /// </summary>
        void Start()
        {
            if (IsServer == false)
            {
                return;
            }

            CommonConstants.loadNet_Json();
            CommonConstants.isServer = true;
            createServerM4v4();
        }
        
        void Update()
        {
            if (IsServer == false)
            {
                return;
            }

            // loop_Init flushes each room player's send queue and ticks every handler before this
            // frame's incoming messages are read.
            loop_Init();
            Net_Func();
            _4v4LSWebsocketMgr.getMe().loop();
            _4v4LSMsgMgr.getMe().loop();
            loop_loginmaster();
            masterMsgMgr.getMe().loop();
        }

        /// <summary>
        /// Registers the room once the master socket is connected and the master login reports
        /// m_islogin. It then connects the websocket and switches to ServerWaitScene with type
        /// e_4v4FightRoom. The scene-type and scene-name checks stop this from repeating on later
        /// frames.
        /// </summary>
        void loop_loginmaster()
        {
            if (Singleton<ScenesMgr>.getMe().getCurSceneType() == E_SceneType.e_4v4FightRoom)
            {
                return;
            }

            if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "ServerWaitScene")
            {
                return;
            }

            if (masterSocketMgr.getMe().isConnect() == false)
            {
                return;
            }

            if (masterServerLogin.getMe().m_islogin == false)
            {
                return;
            }

            _4v4LSWebsocketMgr.getMe().connent();

            Singleton<ScenesMgr>.getMe().chanageScene("房间注册", "ServerWaitScene", E_SceneType.e_4v4FightRoom, null);
        }

        public bool createServerM4v4()
        {
            if (IsServer == false)
            {
                return false;
            }

            // port starts at 0, so the configured value from getpServerM4v4Port is always used.
            int port = 0;
            if (port == 0)
            {
                port = CommonConstants.getpServerM4v4Port(); //用于客户端和服务器点对点连接。
            }


            logMgr.log("createServerM4v4！port:" + port);


            // Any earlier NetServer is shut down and dropped before a new one is built, so a
            // second call replaces the server instead of keeping two peers.
            if (m_p2pNet_M4v4 != null)
            {
                m_p2pNet_M4v4.Shutdown("bye");
                m_p2pNet_M4v4 = null;
            }
            // Lidgren refuses connections whose application identifier differs, so clients must
            // use "chat" too. UnconnectedData is enabled so that the ping requests answered by
            // handleMsg_UnconnectedData arrive.
            var p2pConfig = new NetPeerConfiguration("chat");
            p2pConfig.EnableMessageType(NetIncomingMessageType.UnconnectedData);
            p2pConfig.SetMessageTypeEnabled(NetIncomingMessageType.NatIntroductionSuccess, true);
            p2pConfig.Port = port;

            p2pConfig.SetMessageTypeEnabled(NetIncomingMessageType.UnconnectedData, true);

            m_p2pNet_M4v4 = new NetServer(p2pConfig);
            m_p2pNet_M4v4.Start();
            // Success is judged from Status after Start. Only a running server is handed to
            // masterSocketMgr, which uses this same peer for its master connection; otherwise the
            // failure is logged and false is returned.
            bool flag = m_p2pNet_M4v4.Status != NetPeerStatus.NotRunning;
            if (flag)
            {
                masterSocketMgr.getMe().connectMasterServer(m_p2pNet_M4v4, CommonConstants.Serverip_p2p, CommonConstants.getmasterServerPort_p2p());
                logMgr.log("创建4v4服务器 成功！port:" + p2pConfig.Port);
            }
            else
            {
                logMgr.log("创建4v4服务器 失败！ 端口可能被占用。  port :" + p2pConfig.Port);
            }

            return flag;
        }

        /// <summary>
        /// Resets the handler map and closes every room player, then reloads ServerWaitScene.
        /// m_p2pNet_M4v4 is left running.
        /// </summary>
        public void shutdown()
        {
            M4v4ServerMsgMgr.getMe().shutdown();
            M4v4ServerRoomMgr.getMe().shutdown();
            Singleton<ScenesMgr>.getMe().chanageScene("房间注销 ", "ServerWaitScene", E_SceneType.e_4v4FightRoom, null);
        }

        public void loop_Init()
        {
            M4v4ServerMsgMgr.getMe().loop();
        }


        //网络运作 放主线程
        public static void Net_Func()
        {
            // Reads until ReadMessage returns null, so every message queued since the last frame
            // is handled on the main thread in this one call.
            if (Singleton<M4v4ServerMgr>.getMe().m_p2pNet_M4v4 == null) return;
            while (true)
            {
                if (Singleton<M4v4ServerMgr>.getMe().m_p2pNet_M4v4 == null)
                {
                    break;
                }

                NetIncomingMessage msg = Singleton<M4v4ServerMgr>.getMe().m_p2pNet_M4v4.ReadMessage();

                if (msg == null)
                {
                    break;
                }

                switch (msg.MessageType)
                {
                    case NetIncomingMessageType.VerboseDebugMessage:
                    case NetIncomingMessageType.DebugMessage:
                    case NetIncomingMessageType.WarningMessage:
                    case NetIncomingMessageType.ErrorMessage:
                        logMgr.log("netmsg:" + msg.ReadString());
                        break;
                    //状态改变
                    case NetIncomingMessageType.StatusChanged:
                        NetConnectionStatus status = (NetConnectionStatus)msg.ReadByte();
                        if (status == NetConnectionStatus.Connected)
                        {
                            masterSocketMgr.getMe().onConnectedOk(msg);
                            logMgr.log("连接ok");
                        }
                        // A disconnect is offered to masterSocketMgr first. Only when it returns
                        // false is it treated as a player leaving, through onDisconnected.
                        if (status == NetConnectionStatus.Disconnected)
                        {
                            bool bl = masterSocketMgr.getMe().onDisconnected(msg);
                            if (bl == false)
                            {
                                Singleton<M4v4ServerMgr>.getMe().onDisconnected(msg);
                            }
                            logMgr.log("连接Disconnected");
                        }
                        break;
                    case NetIncomingMessageType.UnconnectedData:
                        Singleton<M4v4ServerMgr>.getMe().handleMsg_UnconnectedData(msg);
                        break;
                    case NetIncomingMessageType.Data:
                       DaluandouServerMessageType pserverMsgType = DaluandouServerMessageType.none;
                        // Data messages start with an Int16 type, and masterSocketMgr gets the
                        // first chance to handle them. Otherwise the same number is cast to
                        // Mode4v4ServerMessageType, and the message, already positioned past the
                        // type, goes to M4v4ServerMsgMgr.handle.
                        pserverMsgType = (DaluandouServerMessageType)msg.ReadInt16();
                        bool bl2 = masterSocketMgr.getMe().handleMsg(msg, pserverMsgType);

                        if (bl2 == false)
                        {
                            Mode4v4ServerMessageType _moderoomType = (Mode4v4ServerMessageType)pserverMsgType;
                            M4v4ServerMsgMgr.getMe().handle(msg, _moderoomType);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Answers a RequestPing sent without a connection by replying ResponsePing to the sender's
        /// endpoint and flushing at once. Other types are ignored, and the method always returns
        /// true.
        /// </summary>
        public bool handleMsg_UnconnectedData(NetIncomingMessage inc)
        {
            MSCommon.DaluandouServerMessageType msg = (MSCommon.DaluandouServerMessageType)inc.ReadInt16();

            switch (msg)
            {
                case MSCommon.DaluandouServerMessageType.RequestPing:
                    NetOutgoingMessage backMsg = Singleton<M4v4ServerMgr>.getMe().m_p2pNet_M4v4.CreateMessage();
                    backMsg.Write((short)MSCommon.DaluandouServerMessageType.ResponsePing);
                    Singleton<M4v4ServerMgr>.getMe().m_p2pNet_M4v4.SendUnconnectedMessage(backMsg, inc.SenderEndPoint);
                    Singleton<M4v4ServerMgr>.getMe().m_p2pNet_M4v4.FlushSendQueue();
                    break;
            }

            return true;
        }

        /// <summary>
        /// Takes the player id from the dropped connection's playid and runs the same exit path as
        /// a PlayerExit message.
        /// </summary>
        public void onDisconnected(NetIncomingMessage inc)
        {
            int thisplayerid = inc.m_senderConnection.playid;
            logMgr.log(thisplayerid + "掉线");

            M4v4ServerMsgPlayerExitPServer.getMe().exit(thisplayerid);
        }

        /// <summary>
        /// Closes the websocket on quit, if one was opened.
        /// </summary>
        void OnApplicationQuit()
        {
            if (IsServer == false)
            {
                return;
            }

            if (_4v4LSWebsocketMgr.getMe().m_ws != null)
            {
                _4v4LSWebsocketMgr.getMe().m_ws.Close();
            }
        }
    }
}
