/*
 * Drives the networking of a process that can act as both server and client. masterServer_P2PMgr
 * holds the shared NetServer reference. Each loop ticks the server-side managers when
 * CommonConstants.isServer is set, then the client manager, the message drain and the ping.
 * ThreadNet.Net_Func reads every queued Lidgren message and offers each one first to the
 * master-server side, then, if not taken, to the peer-server side. netAnalysis is a per-type
 * counter table that loop_count logs and clears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using System.Net.Sockets;
using Lidgren.Network;



class masterServer_P2PMgr
{
    static masterServer_P2PMgr g_p2pServerMgr;
    public NetServer m_p2pNet;
    public int m_countConnectClientServer = 0;         //一个p2p服务器只能同时为 m_countConnectClientServer 个客户端

    public masterServer_P2PMgr()
	{
        ThreadNet.getMe().StartThreadNet();
	}
    public static masterServer_P2PMgr getMe()
    {
        if (g_p2pServerMgr == null)
        {
            g_p2pServerMgr = new masterServer_P2PMgr();
        }
        return g_p2pServerMgr;
    }

    /// <summary>
    /// Drops the master connection and the NetServer and clears the login flag, so later calls see
    /// no network. The client manager is shut down in every case, even when no NetServer exists.
    /// </summary>
    public void shutdown(bool uistop)
    {
        if (getMe().m_p2pNet != null)
        {
            PSERVER.masterSocketMgr.getMe().m_NetConnectionMasterServer.Disconnect("bye");
            getMe().m_p2pNet.Shutdown("bye");
            getMe().m_p2pNet = null;
            PSERVER.masterSocketMgr.getMe().m_NetConnectionMasterServer = null;
            PSERVER.masterServerLogin.getMe().m_islogin = false;
        }
        pClientMgr.getMe().shutdown(uistop);
    }

    public void loop()
    {
		// Server-side managers run only in server mode; the client manager, message drain and ping
		// run in both modes.
		if (CommonConstants.isServer)     // 双面的情况下  masterserver 也是客户端
		{
			PSERVER.masterMsgMgr.getMe().loop();
			PSERVER.masterSocketMgr.getMe().loop();
			PSERVER.pServerMsgMgr.getMe().loop();
			PSERVER.pServerRoomMgr.getMe().loop();
		}
		pClientMgr.getMe().loop();
        ThreadNet.Net_Func();
		p2pPing.getMe().loop();
    }
}


class ThreadNet
{
    static ThreadNet g_ThreadNet;
    Thread m_thread = null;
    public ThreadNet()
    {
    }
    public static ThreadNet getMe()
    {
        if (g_ThreadNet == null)
        {
            g_ThreadNet = new ThreadNet();
        }
        return g_ThreadNet;
    }

    public static void Net_Func()
    {
        // Called from Update, LateUpdate and loop, so several drains can run per frame. Each one
        // reads until ReadMessage returns null.
        if (masterServer_P2PMgr.getMe().m_p2pNet != null)
        {
            bool tempB = true;
            while (tempB)
            {
                // Rechecked on each pass because shutdown can set the field to null between reads.
                if (masterServer_P2PMgr.getMe().m_p2pNet == null)
                {
                    break;
                }
                NetIncomingMessage inc = masterServer_P2PMgr.getMe().m_p2pNet.ReadMessage();
                if (inc == null)  tempB = false;
                if (inc == null)  break;
                switch (inc.MessageType)
                {
				    case NetIncomingMessageType.DebugMessage:
				    case NetIncomingMessageType.VerboseDebugMessage:
				    case NetIncomingMessageType.WarningMessage:
				    case NetIncomingMessageType.ErrorMessage:
					    logMgr.log(inc.ReadString());
					    break;
                    case NetIncomingMessageType.StatusChanged:
                        // The first byte of a StatusChanged message is the new connection status.
                        NetConnectionStatus connectionstatus = (NetConnectionStatus)inc.ReadByte();
                        if (connectionstatus == NetConnectionStatus.Connected)   //链接成功
                        {
                            // The master socket claims the event only if it comes from its stored
                            // endpoint; any other peer falls through to pServerMgr.
                            bool handle = PSERVER.masterSocketMgr.getMe().onConnectedOk(inc);
                            if (handle == false)
                            {
                                PSERVER.pServerMgr.getMe().onConnectedOk(inc);
                            }
                            
                        }
                        if (connectionstatus == NetConnectionStatus.Disconnected)  //关闭链接 释放内存
                        {
                            bool handle = PSERVER.masterSocketMgr.getMe().onDisconnected(inc);
                            if (handle == false)
                            {
                                PSERVER.pServerMgr.getMe().onDisconnected(inc);
                            }
                                
                        }
                        break;
                    case NetIncomingMessageType.UnconnectedData:
                        getMe().handleMsg_UnconnectedData(inc);
                        break;
                    case NetIncomingMessageType.Data:
						MSCommon.DaluandouServerMessageType e_messageType = MSCommon.DaluandouServerMessageType.none;
						// Reading the Int16 type advances the message, so handlers start reading
						// after it.
						e_messageType = (MSCommon.DaluandouServerMessageType)inc.ReadInt16();
                        bool result = PSERVER.masterSocketMgr.getMe().handleMsg(inc, e_messageType);     //masterServer 发送消息过来 返回true ，不处理 false
                        if (result == false)
                        {
                            PSERVER.pServerMsgMgr.getMe().handle(inc, e_messageType);
                        }       
                        break;
                }

            }
        }
    }

    /// <summary>
    /// Answers only RequestPing: it replies unconnected to the sender's endpoint with a fixed Int16
    /// code and flushes at once. Other unconnected types are ignored, and true is returned either
    /// way.
    /// </summary>
    public bool handleMsg_UnconnectedData(NetIncomingMessage inc)
    {
        MSCommon.DaluandouServerMessageType _DaluandouServerMessageType = (MSCommon.DaluandouServerMessageType)inc.ReadInt16();
        if (MSCommon.DaluandouServerMessageType.RequestPing == _DaluandouServerMessageType)
        {
            NetOutgoingMessage msg = masterServer_P2PMgr.getMe().m_p2pNet.CreateMessage();
            msg.Write((Int16)1021);
            masterServer_P2PMgr.getMe().m_p2pNet.SendUnconnectedMessage(msg, inc.SenderEndPoint);
            masterServer_P2PMgr.getMe().m_p2pNet.FlushSendQueue();

        }
        return true;
    }

    

    public void StartThreadNet()
    {
        
    }
}




class netAnalysis
{

	static netAnalysis g_logMgr;

	private string fullPath;

	float mzongliu = 0;
	System.Collections.Generic.Dictionary<int, double> m_liuliang = new Dictionary<int, double>();

	public netAnalysis()
	{
	}

	public static netAnalysis getMe()
	{
		if (g_logMgr == null)
		{
			g_logMgr = new netAnalysis();

		}
		return g_logMgr;
	}

	public void setdata(int type, float len)
	{
	}

	/// <summary>
	/// Unknown types are inserted with 0 and return 0, so asking for a type also registers it.
	/// </summary>
	public double getdata(int type)
	{
		double t_number = 0;
		if (m_liuliang.TryGetValue(type, out t_number))
		{
			return t_number;
		}
		m_liuliang.Add(type,0);
		return 0;
	}

	/// <summary>
	/// Logs the table only when the running total exceeds 100, then clears both the table and the
	/// total for the next period.
	/// </summary>
	public void loop_count()
	{
		if (mzongliu > 100)
		{
			logMgr.log("包太大 mzongliu : " + mzongliu );
			logMgr.log("m_liuliang.Count : " + m_liuliang.Count);
			pritf();
		}
		m_liuliang.Clear();
		mzongliu = 0;

	}

	public void pritf()
	{
		foreach (int t_i in m_liuliang.Keys)
		{
			logMgr.log("type:" + t_i + "liuliang:" + m_liuliang[t_i] );
		}
	}

}
