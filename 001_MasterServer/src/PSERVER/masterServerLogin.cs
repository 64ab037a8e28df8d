/*
 * Holds two lazily created singletons. SystemInfoData copies the device's processor count,
 * processor frequency and memory sizes from UnityEngine.SystemInfo, but only when init is called.
 * masterServerLogin registers this client with the master server. login writes the message type,
 * this client's master server id and the p2p endpoint, then sends them reliable and ordered.
 * handleRender reads the reply, marks the login done and stores the p2p server address in
 * CommonConstants. login returns true without sending anything while m_islogining or m_islogin is
 * set.
 */
using System;
using UnityEngine;
using System.Net;
using System.Net.Sockets;

using Lidgren.Network;


namespace PSERVER
{
	class SystemInfoData
	{
		static SystemInfoData g_SystemInfoData;
		public int processorCount = 0;
		public int processorFrequency = 0;
		public int graphicsMemorySize = 0;
		public int systemMemorySize = 0;


		public static SystemInfoData getMe()
		{
			if (g_SystemInfoData == null)
			{
				g_SystemInfoData = new SystemInfoData();
			}
			return g_SystemInfoData;
		}


		/// <summary>
		/// Until this runs, every field reads 0.
		/// </summary>
		public void init()
		{
			processorCount = UnityEngine.SystemInfo.processorCount;
			processorFrequency = UnityEngine.SystemInfo.processorFrequency;
			graphicsMemorySize = UnityEngine.SystemInfo.graphicsMemorySize;
			systemMemorySize = UnityEngine.SystemInfo.systemMemorySize;
		}

	}
}

namespace PSERVER
{
	class masterServerLogin : baseMasterServerMsg
	{
		static masterServerLogin g_msglogin;
		// 握手以下部分
		public bool m_islogin = false;
		public bool m_islogining = false;

		public masterServerLogin()
		{
			// login writes this type first, as an Int16, so the server can tell which message it
			// received.
			m_e_type = MSCommon.DaluandouServerMessageType.login_masterserver;
		}

		public static masterServerLogin getMe()
		{
			if (g_msglogin == null)
			{
				g_msglogin = new masterServerLogin();
			}
			return g_msglogin;
		}

		public bool login()
		{
			if (m_islogining)
			{
				return true;
			}
			if (m_islogin)
			{
				return true;
			}
            logMgr.log("login master Server 服务器 ");
			NetOutgoingMessage regMsg = createOutMessage();
			regMsg.Write((Int16)m_e_type);
			regMsg.Write(masterSocketMgr.getMe().m_masterServerId);


            IPAddress internalIP;
            IPAddress externalIP = NetUtility.GetMyAddress(out internalIP);
            // Pairs the address returned by NetUtility.GetMyAddress with the port the p2p peer is
            // bound to, so the master server learns where this client listens for p2p.
            IPEndPoint p2pServer = new IPEndPoint(externalIP, masterSocketMgr.getMe().m_p2pNet.Port);
            regMsg.Write(p2pServer);
            logMgr.log("login master Server 服务器 002 ");
			sendMsgToServer(regMsg, NetDeliveryMethod.ReliableOrdered);
			return true;
		}
		public override void loop()
		{


		}


         
         public override void handleRender(NetIncomingMessage msg)
         {
             m_islogin = true;
             logMgr.log("登录 验证 master服务器成功！");
             // The reply holds the internal endpoint first and the NAT endpoint second, so the two
             // reads must stay in this order. Only the internal endpoint is kept for p2p.
             IPEndPoint serverInternalEp = msg.ReadIPEndPoint(); // server's internal ip is remote connection's internal ip
             IPEndPoint serverExnternalEp = msg.ReadIPEndPoint();// nat ep
             CommonConstants.Serverip_p2p = serverInternalEp.Address.ToString();
             CommonConstants.ServerPort_p2p = serverInternalEp.Port;
             logMgr.log("获得p2p ip:" + CommonConstants.Serverip_p2p);

             UnityEngine.GameObject msgObj = Singleton<UIManager>.Instance.GetTipObj(TipType.Message);
             msgObj.GetComponent<ui_tip>().setString("登录p2pserver成功！");
           
       

		}
	}
}
