/*
 * Server-side handler, kept as a lazily created singleton, for the map-change confirmation
 * message. handle copies the incoming payload into a fresh outgoing message and then reads the map
 * index from the incoming one.
 */
using MSCommon;
using Lidgren.Network;

namespace Mode4v4
{
    class M4v4ServerMsgChange4v4MapOk : base4v4ServerMsg
    {
        static M4v4ServerMsgChange4v4MapOk g_msglogin = null;
        int i;
        public M4v4ServerMsgChange4v4MapOk()
        {
            m_e_type = Mode4v4ServerMessageType.Change4v4MapOk;
        }
        public static M4v4ServerMsgChange4v4MapOk getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new M4v4ServerMsgChange4v4MapOk();
            }
            return g_msglogin;
        }
        public override void shutdown()
        {
            g_msglogin = null;
        }

        public override void handle(NetIncomingMessage msg)
        {
           

            NetOutgoingMessage outmsg = createOutMessage();
            // WriteEx runs before any read from msg, so the copy is taken while the read position
            // is still at the start of the payload.
            outmsg.WriteEx(msg);

            int mapindex = msg.ReadInt32();

        }
    }
}
