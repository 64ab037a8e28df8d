/*
 * Server-side handler for a client state change, created lazily by getMe. It copies the payload
 * into an outgoing message, reads the sender's player id, and passes both to sendMsgToAllOnlySelf.
 */
using MSCommon;
using Lidgren.Network;

namespace Mode4v4
{
    class M4v4ServerMsgChangeState : base4v4ServerMsg
    {
        static M4v4ServerMsgChangeState g_msglogin = null;
        public M4v4ServerMsgChangeState()
        {
            m_e_type = Mode4v4ServerMessageType.client_logic_ChangeState;
        }
        public static M4v4ServerMsgChangeState getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new M4v4ServerMsgChangeState();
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
            // The copy is made before ReadInt32, so the outgoing message still contains the id
            // field.
            outmsg.WriteEx(msg);
            int id = msg.ReadInt32();

            sendMsgToAllOnlySelf(outmsg, id, true);
        }
    }
}
