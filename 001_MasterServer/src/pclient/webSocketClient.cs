/*
 * Keeps one process-wide websocket link to a relay and passes its traffic to the match code. The
 * relay address comes from the proxy entry that LoginServerMgr supplies, or else from the
 * CommonConstants defaults. websocket-sharp callbacks only push items onto two locked queues:
 * connection tags and raw received frames. loop, called from the game's update, empties both
 * queues on the calling thread. It turns tags into connect or disconnect calls on pClientMgr and
 * p4v4ClientMgr, and wraps each frame in a Lidgren NetIncomingMessage for clientMsgMgr or
 * p4v4ClientMsgMgr. connent must run before send does anything, and shutdown swaps in a fresh
 * instance for getMe to return.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WebSocketSharp;
using System;


namespace pclient
{
    public class webSocketClient
    {
        /// <summary>
        /// Shared instance returned by getMe; shutdown replaces it with a new, unconnected object.
        /// </summary>
        static  webSocketClient g_websocketMgr = null;
        WebSocket m_ws;
        /// <summary>
        /// Set by OnConnect and cleared by shutdown; send drops data while it is false, and connent
        /// returns early while it is true.
        /// </summary>
        public bool m_connent = false;
        /// <summary>
        /// True from the moment connent starts the async connect until OnConnect or shutdown clears
        /// it; it keeps a second connent call from opening another socket.
        /// </summary>
        public bool m_connenting = false;
        /// <summary>
        /// Seconds spent connecting: connent resets it to zero and loop adds each frame's delta
        /// time while m_connenting holds.
        /// </summary>
        float m_connecttime = 0;
        /// <summary>
        /// Connection events passed from socket callbacks to loop: 1 means opened, 0 means closed,
        /// and 2 is routed to pClientMgr.onDisconnected_ws.
        /// </summary>
        Queue<int> m_Queue_msg_isconnect = new Queue<int>();
        /// <summary>
        /// Raw frames received on the socket's thread, held until loop processes them in arrival
        /// order.
        /// </summary>
        Queue<byte[]> m_Queue_msg = new Queue<byte[]>();

        public webSocketClient()
        {
        }

        /// <summary>
        /// Creates the instance lazily on the first call.
        /// </summary>
        public static webSocketClient getMe()
        {
            if (g_websocketMgr == null)
            {
                g_websocketMgr = new webSocketClient();
            }
            return g_websocketMgr;
        }

        /// <summary>
        /// Both flags are cleared first, so isConnect and send stop at once. Pending connection
        /// events are then dropped and the shared instance is replaced, so the next getMe starts
        /// clean; m_Queue_msg is not cleared here.
        /// </summary>
        public void shutdown()
        {
            m_connent = false;
            m_connenting = false;
            if (m_ws != null)
            {
                m_ws.CloseAsync();
            }
            lock (m_Queue_msg_isconnect)
            {
                m_Queue_msg_isconnect.Clear();
            }
            m_ws = null;
            g_websocketMgr = new webSocketClient();
        }
        /// <summary>
        /// Returns early when already connected or connecting, so repeated calls open no second
        /// socket.
        /// </summary>
        public void connent()
        {
            if (m_connent==true)
            {
                return;
            }
            if (m_connenting == true)
            {
                return;
            }

            LoginServerMgr.getMe().returnRoomList();

            m_connecttime = 0;

            proxyipport ipport = LoginServerMgr.getMe().getproxyipport();

            // Default relay address from CommonConstants, replaced below when the login server
            // supplied a proxy entry.
            int port = CommonConstants.getwszhongzuanport();
            string ip = CommonConstants.getzhongzuanip();
            if (ipport != null)
            {
                port = ipport.port;
                ip = ipport.ip;
            }
            // Connection events from an earlier attempt are dropped, so loop reports only the
            // outcome of this attempt.
            lock (m_Queue_msg_isconnect)
            {
                m_Queue_msg_isconnect.Clear();
            }
             ip = MasterServer.playerwebsocketMgr.urltoip(ip);
            string url = "ws://" + ip + ":" + port + "/Echo";

            logMgr.log("连接代理 websocket : " + url);
            m_ws = new WebSocket(url);

            // Marked as connecting before the handlers are attached and ConnectAsync is called, so
            // a second connent during the handshake returns early.
            m_connenting = true;

            // These handlers run on websocket-sharp's threads, so each one only logs, sets flags
            // or enqueues, and leaves game-side work to loop.
            m_ws.OnOpen += (sender, e) =>
            {
                OnConnect();
            };

            m_ws.OnMessage += (sender, e) =>
            {
                addMsg(e.RawData);
            };

            m_ws.OnError += (sender, e) =>
            {
                OnError(sender, e);
            };

            m_ws.OnClose += (sender, e) =>
            {
                OnClose();
            };
            m_ws.ConnectAsync();
        }

        void OnError(object sender, WebSocketSharp.ErrorEventArgs e)
        {
            logMgr.log("连接中专服务器失败："+e.Message);
        }

        /// <summary>
        /// Runs when the handshake completes: it switches from connecting to connected and queues
        /// tag 1, so loop calls onConnectedOk on the game thread.
        /// </summary>
        void OnConnect()
        {
            logMgr.log("连接中专服务器成功！");
            m_connent = true;
            m_connenting = false;
            lock (m_Queue_msg_isconnect)
            {
                m_Queue_msg_isconnect.Enqueue(1);
            }
        }

        public bool isConnect()
        {
            return m_connent;
        }

        void OnClose()
        {
            // a socket shut down already, whose instance getMe no longer returns
            if (g_websocketMgr != this)
            {
                return;
            }
            shutdown();
            // reported through the fresh instance that loop now reads
            lock (getMe().m_Queue_msg_isconnect)
            {
                getMe().m_Queue_msg_isconnect.Enqueue(0);
            }
        }

        /// <summary>
        /// Virtual so a subclass can intercept frames; the base class stores each one under a lock
        /// because OnMessage calls it from the socket's thread.
        /// </summary>
        public virtual void addMsg(byte[] data)
        {
            lock (m_Queue_msg)
            {
                m_Queue_msg.Enqueue(data);
            }
        }
        /// <summary>
        /// Must be called every frame on Unity's main thread, because it reads Time.deltaTime and
        /// drives game managers; it reports connection changes first, then hands every queued frame
        /// to the handlers.
        /// </summary>
        public void loop()
        {
            if (m_connenting==true)
            {
                m_connecttime += Time.deltaTime;
            }

            //链接状态
            while (m_Queue_msg_isconnect.Count > 0)
            {
                lock (m_Queue_msg)
                {
                    // Each tag goes to every client manager whose m_p2pNetClient exists; tag 2
                    // reaches only pClientMgr, since p4v4ClientMgr has no branch for it.
                    int tag = m_Queue_msg_isconnect.Dequeue();
                    if (pClientMgr.getMe().m_p2pNetClient != null)
                    {
                        if (tag == 0)
                        {
                            pClientMgr.getMe().onDisconnected(null);
                        }
                        else if(tag == 1)
                        {
                            pClientMgr.getMe().onConnectedOk(null);
                        }
                        else if (tag == 2)
                        {
                            pClientMgr.getMe().onDisconnected_ws();
                        }
                    }
                    if (Singleton<p4v4ClientMgr>.getMe().m_p2pNetClient != null)
                    {
                        if (tag == 0)
                        {
                            Singleton<p4v4ClientMgr>.getMe().onDisconnected(null);
                        }
                        else if (tag == 1)
                        {
                            Singleton<p4v4ClientMgr>.getMe().onConnectedOk(null);
                        }
                    }
                }
            }

            //收消息
            while (m_Queue_msg.Count > 0)
            {
                if (pClientMgr.getMe().m_p2pNetClient != null)
                {
                    lock (m_Queue_msg)
                    {
                        byte[] data = m_Queue_msg.Dequeue();

                        // The frame is written into a Data-type incoming message created by the
                        // active client, so the handlers can read it with the usual Lidgren Read
                        // calls starting from the first byte.
                        Lidgren.Network.NetIncomingMessage mes = pClientMgr.getMe().m_p2pNetClient.CreateIncomingMessage(Lidgren.Network.NetIncomingMessageType.Data, 1000);
                        mes.Write(data, data.Length);

                        clientMsgMgr.getMe().handle(mes);
                    }
                }
                else if (Singleton<p4v4ClientMgr>.getMe().m_p2pNetClient != null)
                {
                    lock (m_Queue_msg)
                    {
                        byte[] data = m_Queue_msg.Dequeue();

                        Lidgren.Network.NetIncomingMessage mes = Singleton<p4v4ClientMgr>.getMe().m_p2pNetClient.CreateIncomingMessage(Lidgren.Network.NetIncomingMessageType.Data, 1000);
                        mes.Write(data, data.Length);

                        p4v4ClientMsgMgr.getMe().handle(mes);
                    }
                }

                // With no client manager active, the frame is dequeued and discarded, so the queue
                // still empties and the loop ends (none is left when a handler just shut the client down).
                if (m_Queue_msg.Count > 0 && (Singleton<p4v4ClientMgr>.getMe().m_p2pNetClient == null
                    && pClientMgr.getMe().m_p2pNetClient == null)) 
                {
                    lock (m_Queue_msg)
                    {
                        byte[] data = m_Queue_msg.Dequeue();
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing until the socket is open. Exactly len bytes are copied first, so callers
        /// may pass a reused, longer buffer; for example, a 4096-byte buffer with len 37 sends a
        /// 37-byte binary frame.
        /// </summary>
        public void send(byte[] data, int len)
        {
            if (isConnect() == false)
            {
                return;
            }
            WebSocket ws = m_ws;
            if (ws != null)
            {
                byte[] senddata = new byte[len];
                Array.Copy(data, senddata, len);
                ws.SendAsync(senddata,null);
            }
        }
    }
}
