/*
 * Singleton that measures round-trip time to a peer by sending unconnected Lidgren UDP messages
 * and timing the replies. It reports the result in milliseconds to a callback. ping handles IPv6,
 * a zero port or a null callback up front, then resets state and calls pingPServer. pingPServer
 * opens a fresh NetClient and sends two probes, queuing each send time. The owner must call loop
 * repeatedly; it hands the first unconnected reply to handleMsg and, after 500 ms, calls shutdown.
 * shutdown folds one queued time into the average and, once the queue is empty, invokes the
 * callback and resets.
 */
using System;
using System.Net;
using System.Net.Sockets;


using System.Collections;
using System.Collections.Generic;
using Lidgren.Network;
using MSCommon;

class p2pPing
{
    private static p2pPing g_me = null;
    /// <summary>
    /// This is the send time of the whole batch; loop compares against it for the 500 ms timeout.
    /// </summary>
    private long m_SendTime_long;
    private NetClient m_p2pNetClient;
    private Onp2pPingBtnback m_Onp2pPingBtnback = null;
    /// <summary>
    /// There is one entry per probe sent, in send order; each reply or timeout dequeues the oldest.
    /// </summary>
    private Queue<long> m_SendTime = new Queue<long>();
    private bool m_startping;
    /// <summary>
    /// This is the running ping estimate in milliseconds; 0 means no sample has been taken yet.
    /// </summary>
    private Int64 m_pingnum = 0;
  
  

    public p2pPing()
    {
        
    }
    public static p2pPing getMe()
    {
        if (g_me == null)
        {
            g_me = new p2pPing();
        }
        return g_me;
    }
       /// <summary>
       /// IPv6 and port 0 are answered at once with the fixed values 100 and 500 and no packet is
       /// sent. A null callback returns null without pinging. Otherwise the method returns this
       /// instance.
       /// </summary>
       public p2pPing ping(string ip, int port, Onp2pPingBtnback _Onp2pPingBtnback,bool isipv6)
    {
        if (isipv6)
        {
            _Onp2pPingBtnback((Int64)100);
            return null;
        }
        if (port == 0)
        {
            _Onp2pPingBtnback((Int64)500);
            return null;
        }
        if (_Onp2pPingBtnback == null)
        {
            return null;
        }
        // reset shuts down any previous client and clears queued times, so a new ping discards one
        // already in progress.
        this.reset();
        m_startping = true;
      
        logMgr.log("ping ip: " + ip);
        logMgr.log("ping port: " + port);
        this.pingEx(ip, port, _Onp2pPingBtnback);
        return this;
    }

    public void reset()
    {
        m_startping = false;
        m_Onp2pPingBtnback = null;
        m_SendTime.Clear();
        m_pingnum = 0;
        if (m_p2pNetClient != null)
        {
            m_p2pNetClient.Shutdown(string.Empty);
            m_p2pNetClient = null;
        }
    }

    void pingEx(string ip, int port, Onp2pPingBtnback _Onp2pPingBtnback)
    {
        m_Onp2pPingBtnback = _Onp2pPingBtnback;
        this.pingPServer(ip, port);
    }

    /// <summary>
    /// 开始pingPServer
    /// </summary>
   
    void pingPServer(IPEndPoint hostport)
    {

        
        if (m_p2pNetClient != null)
        {
            m_p2pNetClient.Shutdown(string.Empty);
            m_p2pNetClient = null;
        }

   

        // Each ping uses a new client. UnconnectedData must be enabled, or Lidgren's ReadMessage
        // would not deliver the replies.
        NetPeerConfiguration config = new NetPeerConfiguration("chat");
        config.EnableMessageType(NetIncomingMessageType.UnconnectedData);
        // With auto flush off, both probes wait in the queue until FlushSendQueue below, so they
        // leave together.
        config.AutoFlushSendQueue = false;
    
 
        m_p2pNetClient = new NetClient(config);
        m_p2pNetClient.Start();
        // Times are milliseconds derived from DateTime.Now ticks, at 10,000 ticks per millisecond.
        m_SendTime_long = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
        // Because two probes are sent, shutdown needs two calls before reporting: the first
        // dequeue leaves one entry and returns early.
        for (int i = 0; i < 2; ++i)
        {
			NetOutgoingMessage om = m_p2pNetClient.CreateMessage();
			om.Write((Int16)1021);
			m_p2pNetClient.SendUnconnectedMessage(om, hostport);
			m_SendTime.Enqueue(DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond);

        }

		m_p2pNetClient.FlushSendQueue();

    }
    void pingPServer(string host, int port)
    {
        this.pingPServer(NetPeer.GetNetEndPoint(host, port));
    }
    /// <summary>
    /// 主循环
    /// </summary>
    public void loop()
    {
        
        if (m_p2pNetClient != null)
        {
          
			NetIncomingMessage inc;
			// Only the first unconnected message per loop call is handled. The method returns
			// right after it, skipping the timeout check for that call.
			while ((inc = m_p2pNetClient.ReadMessage()) != null)
			{
				if (inc.MessageType == NetIncomingMessageType.UnconnectedData)
				{
				
					handleMsg(inc);
                    return;
                    


				}
			}
			m_p2pNetClient.Recycle(inc);
			long msec2 = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
			long jiangetime = msec2 - m_SendTime_long;
			// After 500 ms, every loop call triggers shutdown, which consumes one queued send time
			// and counts the elapsed time as a sample.
			if (jiangetime > 500)
			{
				shutdown();
			}
		}
    } 

     bool handleMsg(NetIncomingMessage inc)
    {
            // The reply's first Int16 is read as the message type. Only RequestPing counts as a
            // reply, and any other type is dropped.
            DaluandouServerMessageType msgtype = (DaluandouServerMessageType)inc.ReadInt16();
			if (msgtype == DaluandouServerMessageType.RequestPing)
			{
				shutdown();

			}

        // The result is always false, and loop ignores it.
        return false;
    }

    void shutdown()
    {
        if (this.m_SendTime.Count > 0)
        {
            long sendtime = this.m_SendTime.Dequeue();
            long fangetime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
            long jiangetime = fangetime - sendtime;
            // Example: replies at 40 ms and 60 ms give 40 first, then (60 + 40) / 2 = 50.
            if (m_pingnum == 0)
            {
                m_pingnum = jiangetime;
            }
            else
            {
                m_pingnum = (jiangetime + m_pingnum) / 2;
            }
        }
        // The callback fires only once every queued probe time has been consumed.
        if (this.m_SendTime.Count > 0)
        {
            return;
        }

       
        if (this.m_Onp2pPingBtnback != null)
            m_Onp2pPingBtnback(m_pingnum);
        // reset clears the callback after use, so a later loop call cannot report the same ping
        // again.
        this.reset();

       

    }
}
