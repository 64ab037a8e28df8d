/*
 * Relays a player force message from one client to all clients without reading it. shutdown
 * releases the shared instance.
 */
using Lidgren.Network;
namespace Mode4v4
{
    class M4v4ServerMsgPlayerAddForce : base4v4ServerMsg
    {
        static M4v4ServerMsgPlayerAddForce g_msglogin;
        public M4v4ServerMsgPlayerAddForce()
        {
            m_e_type = MSCommon.Mode4v4ServerMessageType.PlayerAddForce;
        }

        public static M4v4ServerMsgPlayerAddForce getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new M4v4ServerMsgPlayerAddForce();
            }
            return g_msglogin;
        }
        public override void shutdown()
        {
            g_msglogin = null;
        }

        public override void handle(NetIncomingMessage msg)
        {
            // The message is forwarded as received, and no fields are read or checked.
            sendMsgToAll(msg, true);
        }
    }

}
