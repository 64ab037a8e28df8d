// Stand-in for the game's master server (NAT/rendezvous, Lidgren UDP, app id "chat"): the room and 4v4 servers log in
// (login_masterserver: Int16 type, Int32 id, IPEndPoint internal) and get back Int16 type, IPEndPoint internal,
// IPEndPoint external (the address the packet came from); masterserver_heart (Int16 type) is echoed.
using System;
using System.IO;
using System.Net;
using System.Threading;
using Lidgren.Network;

namespace Servers
{
    public sealed class MasterServer : IDisposable
    {
        // MSCommon.DaluandouServerMessageType values the room servers use on this link
        const short masterserver_heart = (short)MSCommon.DaluandouServerMessageType.masterserver_heart;
        const short login_masterserver = (short)MSCommon.DaluandouServerMessageType.login_masterserver;

        readonly NetServer m_server;
        readonly TextWriter m_log;
        readonly Thread m_thread;
        volatile bool m_stop;

        public MasterServer(int port, TextWriter log)
        {
            m_log = log;
            NetPeerConfiguration config = new NetPeerConfiguration("chat");
            config.LocalAddress = IPAddress.Loopback;
            config.Port = port;
            m_server = new NetServer(config);
            m_server.Start();
            m_thread = new Thread(Loop) { IsBackground = true, Name = "master" };
            m_thread.Start();
            m_log.WriteLine("[master] Lidgren \"chat\" on udp 127.0.0.1:" + port);
        }

        void Loop()
        {
            while (!m_stop)
            {
                NetIncomingMessage inc = m_server.WaitMessage(100);
                if (inc == null) continue;
                try
                {
                    Handle(inc);
                }
                catch (Exception e)
                {
                    m_log.WriteLine("[master] bad message from " + inc.SenderEndPoint + ": " + e.Message);
                }
                m_server.Recycle(inc);
            }
        }

        void Handle(NetIncomingMessage inc)
        {
            switch (inc.MessageType)
            {
                case NetIncomingMessageType.StatusChanged:
                    NetConnectionStatus status = (NetConnectionStatus)inc.ReadByte();
                    m_log.WriteLine("[master] " + inc.SenderEndPoint + " " + status);
                    break;
                case NetIncomingMessageType.Data:
                    short type = inc.ReadInt16();
                    if (type == login_masterserver)
                    {
                        int id = inc.ReadInt32();
                        IPEndPoint internalEp = inc.ReadIPEndPoint();
                        IPEndPoint externalEp = inc.SenderEndPoint;
                        m_log.WriteLine("[master] login id " + id + " internal " + internalEp + " external " + externalEp);
                        NetOutgoingMessage om = m_server.CreateMessage();
                        om.Write(login_masterserver);
                        om.Write(internalEp);
                        om.Write(externalEp);
                        m_server.SendMessage(om, inc.SenderConnection, NetDeliveryMethod.ReliableOrdered);
                    }
                    else if (type == masterserver_heart)
                    {
                        NetOutgoingMessage om = m_server.CreateMessage();
                        om.Write(masterserver_heart);
                        m_server.SendMessage(om, inc.SenderConnection, NetDeliveryMethod.ReliableUnordered);
                    }
                    else
                    {
                        m_log.WriteLine("[master] unknown type " + type + " from " + inc.SenderEndPoint);
                    }
                    break;
            }
        }

        public void Dispose()
        {
            m_stop = true;
            m_thread.Join(2000);
            m_server.Shutdown("bye");
            // the socket is closed on Lidgren's own thread; wait so the port is free when this returns
            for (int i = 0; i < 200 && m_server.Status != NetPeerStatus.NotRunning; i++)
            {
                Thread.Sleep(10);
            }
        }
    }
}
