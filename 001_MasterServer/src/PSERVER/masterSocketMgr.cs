/*
 * Holds the single connection from this server process to the master server. connectMasterServer
 * stores the shared NetServer and the target endpoint, then starts a Lidgren connect. Status
 * events are later offered to onConnectedOk and onDisconnected, which accept only events coming
 * from that endpoint. Data messages are passed on to masterMsgMgr.
 */
using System;

using System.Net.Sockets;

using Lidgren.Network;


namespace PSERVER
{
	class masterSocketMgr
	{
		static long g_socketid;
		static masterSocketMgr g_socketMgr;
		public bool m_isConnect;
		public bool m_isConnecting;
		public NetServer m_p2pNet = null;
        public NetConnection m_NetConnectionMasterServer;
		public int m_masterServerId = 0;
        static string m_masterserverip = string.Empty;
        static int m_masterserverport = 9000;


		public masterSocketMgr()
		{
		}

		public static masterSocketMgr getMe()
		{
			if (g_socketMgr == null)
			{
				g_socketMgr = new masterSocketMgr();
				g_socketMgr.init();
			}
			return g_socketMgr;
		}


		public void init()
		{
			m_masterServerId = UnityEngine.Random.Range(-20399993, 200703333);
		}

		public bool handleMsg(NetIncomingMessage inc, MSCommon.DaluandouServerMessageType e_MasterServerMessageType)
		{
			switch (inc.MessageType)
			{
				case NetIncomingMessageType.Data:
					// Marks the message as master-server traffic before dispatch. Only Data
					// messages are dispatched; every other kind returns false.
					inc.m_isMasterServerMsg = true;
					return masterMsgMgr.getMe().handle(e_MasterServerMessageType, inc);
			}
			return false;
		}


		public void loop()
		{

		}

		public bool isConnect()
		{
			return m_isConnect;
		}

		public bool isLogin()
		{
			return masterServerLogin.getMe().m_islogin;
		}



		public bool connectMasterServer(NetServer _p2pNet,string _roomserverip, int _roomserverport)
		{
            // Returns false only when this process is not a server; an existing or pending
            // connection returns true without reconnecting.
            if (!CommonConstants.isServer)
			{
				return false;
			}
			if (m_isConnect)
			{
				return true;
			}
			if (m_isConnecting)
			{
				return true;
			}
            logMgr.log("开始链接    master Server ip ：" + _roomserverip);
            logMgr.log("开始链接    master Server port ：" + _roomserverport);
            m_p2pNet = _p2pNet;
            m_masterserverip = _roomserverip;
            m_masterserverport = _roomserverport;

			m_isConnecting = true;
			NetOutgoingMessage hail = m_p2pNet.CreateMessage("This is the hail message");
			m_NetConnectionMasterServer = m_p2pNet.Connect(_roomserverip, _roomserverport, hail);
			return true;
		}


        public bool onConnectedOk(NetIncomingMessage inc)
        {
            // The address is compared as text with the ip given to connectMasterServer, so it must
            // be passed in the same form the endpoint prints. A mismatch returns false, and the
            // event goes to pServerMgr instead.
            if (inc.SenderEndPoint.Address.ToString() != m_masterserverip || inc.SenderEndPoint.Port != m_masterserverport)
            {
                return false;
            }
            m_isConnect = true;
            m_isConnecting = false;
            masterServerConnect.getMe().handle(inc);
            return true;
        }

        public bool onDisconnected(NetIncomingMessage inc)
        {
            if (inc.SenderEndPoint.Address.ToString() != m_masterserverip || inc.SenderEndPoint.Port != m_masterserverport)
            {
                return false;
            }
            m_isConnect = false;
            m_isConnecting = false;
            logMgr.log("链接 p2pserver 出错  或断开连接!  ");
            logMgr.log("server 退出002");
            logMgr.log("server 退出001");
            // Losing the master server ends the process rather than retrying the connection.
            UnityEngine.Application.Quit();
            return true;
        }

		public bool isLoginRoom()
		{
			return false;
        }
	}
}
