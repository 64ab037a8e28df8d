/*
 * Keeps one websocket-sharp connection to the management server and turns its callbacks into work
 * on the caller's thread. Events arriving on the library's threads are pushed into a locked string
 * queue. loop, called regularly, drains that queue into _4v4LSMsgMgr.handle and retries the
 * connection on a timer. Opening the socket immediately sends the login message, and closing
 * clears the login flags and replaces the singleton with a fresh manager.
 */
using System;
using System.Collections.Generic;
using WebSocketSharp;

namespace _4v4
{
    //-----------------------------管理websoccet-----------------------

    public class _4v4LSWebsocketMgr
    {
        static _4v4LSWebsocketMgr g_websocketMgr = null;
        public WebSocket m_ws;
        /// <summary>
        /// The connected and connecting flags together keep connent from starting a second attempt.
        /// </summary>
        public bool m_connent;
        public bool m_connenting;  // 是否正在连接中

        Queue<string> m_Queue_msg = new Queue<string>();

        public static _4v4LSWebsocketMgr getMe()
        {
            if (g_websocketMgr == null)
            {
                g_websocketMgr = new _4v4LSWebsocketMgr();
            }
            return g_websocketMgr;
        }

        public void connent()
        {
            if (m_connent) return;
            if (m_connenting) return;

            int port = CommonConstants.getloginServerPort_4v4();

            // A port of 0 means no management server is configured, so no attempt is made.
            if (port == 0)
            {
                return;
            }
            string ip = CommonConstants.loginServerIp;
            string wsAdd = "ws://" + ip + ":" + port;

            logMgr.log("开始连接4v4管理服务器 url : " + wsAdd);

            m_ws = new WebSocket(wsAdd, new string[0]);

            m_connenting = true;
            // Handlers are attached before ConnectAsync, so no open, message or error event is
            // missed.
            m_ws.OnOpen += (sender, e) => { On_4v4(); };
            m_ws.OnMessage += (sender, e) => OnMessage(e.Data);
            m_ws.OnError += (sender, e) => OnError(sender, e);
            m_ws.OnClose += (sender, e) => OnClose();

            m_ws.ConnectAsync();
        }

        void OnError(object sender, ErrorEventArgs e)
        {
            logMgr.log("连接4v4管理服务器 ERROR" + e.Message);
            // An error clears both flags, so the next timed check in loop can reconnect.
            m_connent = false;
            m_connenting = false;
        }

        void On_4v4()
        {
            m_connent = true;
            m_connenting = false;
            logMgr.log("连接4v4管理服务器 OK");
            _4v4LSHLogin.getMe().send();
        }

        void OnClose()
        {
            m_connent = false;
            m_connenting = false;
            _4v4LSHLogin.getMe().m_islogin = false;
            _4v4LSHLogin.getMe().m_islogining = false;

            m_ws.CloseAsync();
            m_ws = null;
            // The next getMe returns a new manager whose 1 s timer triggers the reconnect check
            // soon after.
            _4v4LSWebsocketMgr next = new _4v4LSWebsocketMgr();
            next.m_Queue_msg = m_Queue_msg;
            g_websocketMgr = next;
        }


        void OnMessage(string data)
        {
            addMsg(data);
        }



        public virtual void addMsg(String msg)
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
                    String msg = m_Queue_msg.Dequeue();
                    _4v4LSMsgMgr.getMe().handle(msg);
                }
            }
        }

        /// <summary>
        /// The first reconnect check comes after 1 s, then one every 200 s.
        /// </summary>
        float m_time_login = 1f;

        public void loop()
        {
            float xx = UnityEngine.Time.deltaTime;

            loop_msg();

            m_time_login -= xx;
            if (m_time_login > 0)
            {
                return;
            }
            m_time_login = 200;

            if (m_connent == false && m_connenting == false)
            {
                connent();
            }
        }

        public void send(string data)
        {
            try
            {
                WebSocket ws = m_ws;
                if (ws != null)
                {
                    // Fire-and-forget send with no completion callback; with no socket the data is
                    // dropped, and exceptions are only logged.
                    ws.SendAsync(data, null);
                }
            }
            catch (System.Exception e)
            {
                logMgr.log(" error+ " + e.ToString());
            }
        }

    }


}
