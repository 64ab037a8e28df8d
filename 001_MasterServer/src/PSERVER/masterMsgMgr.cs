/*
 * Routes Lidgren messages from the master server to one handler object per message type.
 * masterMsgMgr keeps a static map from DaluandouServerMessageType to handler, filled by init when
 * getMe first creates the manager. handle looks up a type and reports whether a handler took it,
 * and loop ticks every registered handler. baseMasterServerMsg gives handlers shared send and
 * message-building helpers over masterSocketMgr's NetServer and connection. The concrete handlers
 * cover connect, disconnect and exit, plus a heartbeat that also decides when the process quits.
 */
using System.Net.Sockets;

using Lidgren.Network;



namespace PSERVER
{
	#region  MsgMgr
	class masterMsgMgr
	{
		static masterMsgMgr g_clientMsgMgr;
		static gameMap<MSCommon.DaluandouServerMessageType, baseMasterServerMsg> m_baseMsgMap = new gameMap<MSCommon.DaluandouServerMessageType, baseMasterServerMsg>();
		public masterMsgMgr()
		{
		}
		public static masterMsgMgr getMe()
		{
			if (g_clientMsgMgr == null)
			{
				g_clientMsgMgr = new masterMsgMgr();
				g_clientMsgMgr.init();
			}
			return g_clientMsgMgr;
		}

		public void init()
		{
			addMsg(masterServerLogin.getMe());
			addMsg(masterServerExit.getMe());
            addMsg(masterServerConnect.getMe());
			addMsg(masterServerDisconnected.getMe());
			addMsg(PSERVER.masterServerheart.getMe());
		}

		void shutdown()
		{
		}

		/// <summary>
		/// Handlers are keyed on their own m_e_type, so each subclass must set its type in its
		/// constructor before being added; otherwise it sits under none.
		/// </summary>
		void addMsg(baseMasterServerMsg data)
		{
			m_baseMsgMap.AddOrReplace(data.m_e_type,data); 
		}

		public void loop()
		{
			for (int i = 0; i < m_baseMsgMap.Count; i++)
			{
				m_baseMsgMap.getDataByIndex(i).loop();
			}
		}

		/// <summary>
		/// Returns false for types with no registered handler, which lets the caller pass the
		/// message to the peer-server dispatcher. The Int16 type has already been read from the
		/// message by then.
		/// </summary>
		public bool handle(MSCommon.DaluandouServerMessageType _MasterServerMessageType, NetIncomingMessage msg)
		{
            baseMasterServerMsg _base = null;
            if (m_baseMsgMap.TryGetValue(_MasterServerMessageType, out _base))
            {
                _base.handle(msg);
                return true;
            }
            return false;
		}


	}



	class baseMasterServerMsg
	{
		public MSCommon.DaluandouServerMessageType m_e_type = MSCommon.DaluandouServerMessageType.none;
		public baseMasterServerMsg()
		{
		}

		/// <summary>
		/// Default route from handle to handleRender: subclasses override handleRender for normal
		/// work, or override handle to bypass it, as the heartbeat does.
		/// </summary>
		virtual public void handle(NetIncomingMessage msg)
		{
			handleRender(msg);
		}

		virtual public void handleRender(NetIncomingMessage msg)
		{
		}

		virtual public void addMsg(NetIncomingMessage msg)
		{
			handleRender(msg);
		}

		virtual public void loop()
		{
		}

		virtual public void sendMsg()
		{

		}

		public NetIncomingMessage createInMessage(int len)
		{
			return masterSocketMgr.getMe().m_p2pNet.CreateIncomingMessage(NetIncomingMessageType.Data, len);
		}

		/// <summary>
		/// Returns null until a NetServer has been handed to masterSocketMgr, so callers must check
		/// before writing, as the heartbeat does.
		/// </summary>
		public NetOutgoingMessage createOutMessage()
		{
			if (masterSocketMgr.getMe().m_p2pNet == null)
			{
				return null;
			}

			return masterSocketMgr.getMe().m_p2pNet.CreateMessage();
		}

		/// <summary>
		/// Flushes right after SendMessage so the message goes out now instead of waiting for
		/// Lidgren's next send cycle.
		/// </summary>
		static public NetSendResult sendMsgToServer(NetOutgoingMessage regMsg,NetDeliveryMethod method)
		{
			NetSendResult res = masterSocketMgr.getMe().m_p2pNet.SendMessage(regMsg, masterSocketMgr.getMe().m_NetConnectionMasterServer, method);
			masterSocketMgr.getMe().m_p2pNet.FlushSendQueue();
			return res;
		}
	}

	#endregion

	#region masterServer 登录

	// 服务器 登录 链接 房间 版本 信息
	class masterServerConnect : baseMasterServerMsg
	{
		static masterServerConnect g_msglogin;
		public masterServerConnect()
		{
			m_e_type = MSCommon.DaluandouServerMessageType.masterserver_connect;
		}
		public static masterServerConnect getMe()
		{
			if (g_msglogin == null)
			{
				g_msglogin = new masterServerConnect();
			}
			return g_msglogin;
		}

		/// <summary>
		/// Connecting triggers login directly: onConnectedOk calls handle, which reaches here and
		/// starts masterServerLogin.
		/// </summary>
		public override void handleRender(NetIncomingMessage msg)
		{
			logMgr.log("connect master Server 房间服务器成功！");
            masterServerLogin.getMe().login();
            
		}
	}

	class masterServerDisconnected : baseMasterServerMsg
	{
		static masterServerDisconnected g_msglogin;
		public masterServerDisconnected()
		{
			m_e_type = MSCommon.DaluandouServerMessageType.masterserver_disconnect;
		}
		public static masterServerDisconnected getMe()
		{
			if (g_msglogin == null)
			{
				g_msglogin = new masterServerDisconnected();

			}
			return g_msglogin;
		}
		public override void handleRender(NetIncomingMessage msg)
		{
			logMgr.log("链接房间服务器出错 error! 返回大厅");
		}
	}

	// 服务器 登录 链接 房间 退出服务器 信息
	class masterServerExit : baseMasterServerMsg
	{
		static masterServerExit g_msglogin;
		public masterServerExit()
		{
			m_e_type = MSCommon.DaluandouServerMessageType.masterserver_exit;
		}
		public static masterServerExit getMe()
		{
			if (g_msglogin == null)
			{
				g_msglogin = new masterServerExit();
			}
			return g_msglogin;
		}

		public override void handleRender(NetIncomingMessage msg)
		{
		}
	}

	class masterServerheart : baseMasterServerMsg
	{
		float m_heart_time;
		static masterServerheart g_fightServerheart;
		public bool m_islogin;

		/// <summary>
		/// Starts at 1 so the first heartbeat goes out about one second after ticking begins; after
		/// that the timer is reset to 30 seconds.
		/// </summary>
		float m_looptime = 1;

		public masterServerheart()
		{
			m_e_type = MSCommon.DaluandouServerMessageType.masterserver_heart;
		}
		public static masterServerheart getMe()
		{
			if (g_fightServerheart == null)
			{
				g_fightServerheart = new masterServerheart();
			}
			return g_fightServerheart;
		}

		public override void loop()
		{
			float timer = UnityEngine.Time.deltaTime;
			m_looptime -= timer;
			if (m_looptime < 0)
			{
				sendMsg();
				m_looptime = 30;
			}
            // m_heart_time counts seconds since the last heartbeat reply, and only handle resets
            // it. After 600 s with no reply, the application quits.
            if (m_heart_time > 600)
            {
                logMgr.log("server 退出001");
                UnityEngine.Application.Quit();
            }
            m_heart_time += UnityEngine.Time.deltaTime;
		}

        public override void sendMsg()   // 发送心跳
        {
            NetOutgoingMessage msg1 = createOutMessage();
            if (msg1 == null)
            {
                return;
            }
            // The type is written as a short, matching the Int16 that the receiver reads first
            // from each Data message.
            msg1.Write((short)m_e_type);
            sendMsgToServer(msg1, NetDeliveryMethod.ReliableUnordered);
        }

		public override void handle(NetIncomingMessage msg)  // 接收心跳
		{
			m_heart_time = 0;
		}
	}
	#endregion
}
