// Stand-in for the game's relay ("zhongzuan") server: websocket path /Echo, binary frames. The first frame is the relay
// login (Int16 type -10001, Int32 playid, String room ip, Int32 room port, Lidgren-encoded); the relay connects to that
// room server over Lidgren (one NetClient, app id "chat", per relayed client) and answers Int16 type + Boolean ok.
// After that each frame goes to the room server as one Lidgren message and each Lidgren Data message comes back as one frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Lidgren.Network;

namespace Servers
{
    public sealed class Relay : IWebSocketHandler, IDisposable
    {
        readonly TextWriter m_log;
        readonly HashSet<Session> m_sessions = new HashSet<Session>();

        public Relay(TextWriter log)
        {
            m_log = log;
        }

        /// <summary>One relayed client: its websocket and its own Lidgren connection to the room server.</summary>
        sealed class Session
        {
            public WebSocketConnection m_ws;
            public NetClient m_client;
            public NetConnection m_room;
            public int m_playid;
            public readonly ManualResetEventSlim m_settled = new ManualResetEventSlim();
            public volatile bool m_ready;
            public volatile bool m_stop;
        }

        public void OnOpen(WebSocketConnection c)
        {
            m_log.WriteLine("[relay] client " + c.RemoteIp + " opened " + c.Path);
        }

        public void OnText(WebSocketConnection c, string text)
        {
        }

        public void OnBinary(WebSocketConnection c, byte[] data)
        {
            Session s = (Session)c.Tag;
            if (s == null)
            {
                Login(c, data);
                return;
            }
            NetOutgoingMessage om = s.m_client.CreateMessage(data.Length);
            om.Write(data);
            s.m_client.SendMessage(om, NetDeliveryMethod.ReliableOrdered);
            s.m_client.FlushSendQueue();
        }

        void Login(WebSocketConnection c, byte[] data)
        {
            NetBuffer buf = new NetBuffer();
            buf.Write(data);
            buf.Position = 0;
            short type = buf.ReadInt16();
            int playid = buf.ReadInt32();
            string ip = buf.ReadString();
            int port = buf.ReadInt32();

            Session s = new Session { m_ws = c, m_playid = playid };
            s.m_client = new NetClient(new NetPeerConfiguration("chat"));
            s.m_client.Start();
            lock (m_sessions) m_sessions.Add(s);
            new Thread(() => Pump(s)) { IsBackground = true, Name = "relay " + playid }.Start();
            try
            {
                s.m_room = s.m_client.Connect(ip, port, s.m_client.CreateMessage("This is the hail message"));
                s.m_settled.Wait(5000);
            }
            catch (Exception e)
            {
                m_log.WriteLine("[relay] playid " + playid + ": " + e.Message);
            }
            bool ok = s.m_ready;
            m_log.WriteLine("[relay] playid " + playid + " -> room " + ip + ":" + port + (ok ? " connected" : " unreachable"));

            NetBuffer reply = new NetBuffer();
            reply.Write(type);
            reply.Write(ok);
            c.SendBinary(Bytes(reply.Data, reply.LengthBytes));
            if (ok)
            {
                c.Tag = s;
            }
            else
            {
                Stop(s);
            }
        }

        // reads the room server's messages for one relayed client and passes them on as frames
        void Pump(Session s)
        {
            while (!s.m_stop)
            {
                NetIncomingMessage inc = s.m_client.WaitMessage(100);
                if (inc == null) continue;
                switch (inc.MessageType)
                {
                    case NetIncomingMessageType.StatusChanged:
                        NetConnectionStatus status = (NetConnectionStatus)inc.ReadByte();
                        if (status == NetConnectionStatus.Connected)
                        {
                            s.m_ready = true;
                            s.m_settled.Set();
                        }
                        else if (status == NetConnectionStatus.Disconnected)
                        {
                            s.m_settled.Set();
                            if (s.m_ready)
                            {
                                m_log.WriteLine("[relay] room left playid " + s.m_playid);
                                s.m_ready = false;
                                s.m_ws.Close();
                            }
                        }
                        break;
                    case NetIncomingMessageType.Data:
                        s.m_ws.SendBinary(Bytes(inc.Data, inc.LengthBytes));
                        break;
                }
                s.m_client.Recycle(inc);
            }
        }

        static byte[] Bytes(byte[] data, int length)
        {
            byte[] b = new byte[length];
            Array.Copy(data, b, length);
            return b;
        }

        public void OnClose(WebSocketConnection c)
        {
            Session s = (Session)c.Tag;
            if (s != null)
            {
                m_log.WriteLine("[relay] client left playid " + s.m_playid);
                Stop(s);
            }
        }

        void Stop(Session s)
        {
            s.m_stop = true;
            s.m_client.Shutdown("bye");
            lock (m_sessions) m_sessions.Remove(s);
        }

        public void Dispose()
        {
            List<Session> all;
            lock (m_sessions) all = new List<Session>(m_sessions);
            foreach (Session s in all) Stop(s);
        }
    }
}
