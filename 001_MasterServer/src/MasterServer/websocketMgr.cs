/*
 * Keeps a WebSocket connection to the login server and delivers its messages on the thread that
 * calls loop. Socket callbacks only flip the connection flags and queue the received text. loop
 * drains that queue into msgMgr and retries the connection on a timer. After a close, the
 * singleton is swapped for a fresh instance that takes over the pending queue. Once connected, the
 * first outgoing message is the server ID request.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WebSocketSharp;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace MasterServer
{
    public class websocketMgr
    {
        static websocketMgr g_websocketMgr = null;
        WebSocket m_ws = null;
        /// <summary>
        /// m_connent and m_connenting together block a second connect while an attempt is pending
        /// or a link is open. OnError and OnClose clear both.
        /// </summary>
        public bool m_connent = false;
        public bool m_connenting = false;
        /// <summary>
        /// Received socket data is queued here and handled later by loop_msg. Access is guarded by
        /// locking the queue itself.
        /// </summary>
        Queue<string> m_Queue_msg = new Queue<string>();
        /// <summary>
        /// Countdown in the same units as loop's t. Starting at 1.0 makes the first connect attempt
        /// come about one unit after loop starts.
        /// </summary>
        float m_time_login = 1.0f;
        public websocketMgr()
        {
        }
        public static websocketMgr getMe()
        {
            if (g_websocketMgr == null)
            {
                g_websocketMgr = new websocketMgr();
            }
            return g_websocketMgr;
        }
        public void connent()
        {
            if (m_connent)
            {
                return;
            }
            if(m_connenting)
            {
                return;
            }
            int port = CommonConstants.getLoginServerPort_daluandou();
            // A port of 0 is treated as not configured, and no attempt is made.
            if (port == 0)
            {
                logMgr.log(" error websocket : loginServerPort :" + port);
                return;
            }
            string ip = CommonConstants.loginServerIp;
            ip = playerwebsocketMgr.urltoip(ip);
            string url = "ws://" + ip + ":" + port;
            logMgr.log("websocket : "+ url);
            m_ws = new WebSocket(url);
            // The flag is set before ConnectAsync so that a loop call during the handshake does
            // not start a second socket.
            m_connenting = true;
            m_ws.OnOpen += (sender, e) =>
            {
                OnConnect();
            };
            m_ws.OnMessage += (sender, e) =>
            {
                OnMessage(e.Data);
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
        private void OnError(object sender, ErrorEventArgs e)
        {
            logMgr.log(e.Message);
            m_connent = false;
            m_connenting = false;
        }
        private void OnConnect()
        {
            m_connent = true;
            m_connenting = false;
			// Asking for the server ID is the first step after every successful open.
			msgGetServerID.getMe().send();
        }
        private void OnClose()
        {
            m_connent = false;
            m_connenting = false;
            loginLoginServer.getMe().m_islogin = false;
            // The replacement manager starts with both flags false and a fresh timer, so the next
            // loop call through getMe reconnects. Reusing m_Queue_msg keeps messages that were not
            // yet handled. Handlers registered on the old socket still point to this old instance.
            m_ws.CloseAsync();
            m_ws = null;
            websocketMgr mgr = new websocketMgr();
            mgr.m_Queue_msg = m_Queue_msg;
            g_websocketMgr = mgr;
        }
        private void OnMessage(string data)
        {
            addMsg(data);
        }
        public virtual void addMsg(string msg)
        {
            lock (m_Queue_msg)
            {
                m_Queue_msg.Enqueue(msg);
            }
        }
        public virtual void loop_msg()
        {
            while (m_Queue_msg.Count > 0)
            {
                lock (m_Queue_msg)
                {
                    string value = m_Queue_msg.Dequeue();
                    msgMgr.getMe().handle(value);
                }
            }
        }
        public void loop(float t)
        {
			loop_msg();
            m_time_login -= t;
            if (m_time_login > 0)
            {
                return;
            }
            // After the first attempt, connection checks happen every 10 time units.
            m_time_login = 10;
            if (!m_connent && !m_connenting)
            {
                connent();
            }
        }
        public void send(string data)
        {
            if (!m_connent)
            {
                return;
            }
            // m_ws is read into a local once, so the null check and the send use the same
            // reference even if OnClose clears the field in between.
            WebSocket ws = m_ws;
            if (ws != null)
            {
                ws.SendAsync(data, null);
            }
        }
    }
}
