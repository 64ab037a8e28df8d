/*
 * Relays an emoji message. handle forwards the incoming message unread to sendMsgToAllOkPlayer,
 * passing false where most handlers here pass true.
 */
using MSCommon;
using Lidgren.Network;

namespace PSERVER
{
    class pServerMsgSendEmoji : basePServerMsg
    {
        private static pServerMsgSendEmoji g_msglogin = null;
        public pServerMsgSendEmoji()
        {
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_SendEmoji;
        }
        public static pServerMsgSendEmoji getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new pServerMsgSendEmoji();
            }
            return g_msglogin;
        }
        public override void handle(NetIncomingMessage msg)
        {
            sendMsgToAllOkPlayer(msg,false);
        }
    }

}
