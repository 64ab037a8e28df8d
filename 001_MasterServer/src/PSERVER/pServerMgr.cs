/*
 * Starts the Lidgren NetServer that room players connect to and stores it in masterServer_P2PMgr,
 * which the other PSERVER classes read for every send. createP2PServer runs only when
 * CommonConstants.isServer is set. It replaces any existing peer and reports whether the new one
 * is running. onDisconnected routes a dropped connection to the player-exit handling.
 */
using UnityEngine;

using Lidgren.Network;

namespace PSERVER
{
    class pServerMgr
    {
        static pServerMgr g_pServerMgr;

        public pServerMgr()
        {

        }

        public static pServerMgr getMe()
        {
            if (g_pServerMgr == null)
            {
                g_pServerMgr = new pServerMgr();
            }
            return g_pServerMgr;
        }

        public static bool createP2PServer(bool notConnectMasterServer = false)
        {
            if (CommonConstants.isServer == false)
            {
                return false;
            }

            // iport begins at 0, so the port always comes from CommonConstants after a reset.
            int iport = 0;
            if (iport == 0)
            {
                CommonConstants.resetpServerPort();
                iport = CommonConstants.getpServerPort();
            }

            logMgr.log("启动大逃杀服务器！port:" + iport);
            // Any previous peer is shut down and dropped first, so only one server peer is held.
            if (masterServer_P2PMgr.getMe().m_p2pNet != null)
            {
                masterServer_P2PMgr.getMe().m_p2pNet.Shutdown("bye");
                masterServer_P2PMgr.getMe().m_p2pNet = null;
            }

            // Lidgren accepts connections only from peers configured with the same application
            // identifier, here "chat".
            NetPeerConfiguration config = new NetPeerConfiguration("chat");
            config.EnableMessageType(NetIncomingMessageType.UnconnectedData);
            config.SetMessageTypeEnabled(NetIncomingMessageType.NatIntroductionSuccess, true);

            config.Port = iport;

            // Connections silent for 18 seconds time out.
            config.ConnectionTimeout = 18.0f;

            config.SetMessageTypeEnabled(NetIncomingMessageType.UnconnectedData, true);

            masterServer_P2PMgr.getMe().m_p2pNet = new NetServer(config);

            masterServer_P2PMgr.getMe().m_p2pNet.Start();
            bool b = masterServer_P2PMgr.getMe().m_p2pNet.Status != NetPeerStatus.NotRunning;
            if (b == true)
            {
                logMgr.log("启动大逃杀服务器 成功！port:" + config.Port);
            }else
            {
                logMgr.log("启动大逃杀服务器 失败！ port :" + config.Port);
            }
            return b;
        }

        /// <summary>
        /// Returns true once a peer object exists, even if Start did not bring it to a running
        /// status.
        /// </summary>
        public bool isStart()
        {
            if (masterServer_P2PMgr.getMe().m_p2pNet == null)
            {
                return false;
            }
            return true;
        }


        public virtual void onConnectedOk(NetIncomingMessage inc)
        {
        }

        public virtual void onDisconnected(NetIncomingMessage inc)
        {
            // The player id comes from the playid stored on the sender's connection.
            int _playid = inc.m_senderConnection.playid;

            pServerMsgPlayerExitPServer.getMe().exit(_playid);
        }

    }
}
