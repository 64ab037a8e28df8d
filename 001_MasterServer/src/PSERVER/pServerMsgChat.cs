/*
 * Relays chat messages to the room without changing them, through the inherited
 * sendMsgToAllOkPlayer with false as its flag. getMe lazily builds the single shared instance.
 */
using Lidgren.Network;
using MSCommon;
using PCommon;


namespace PSERVER
{
    class pServerMsgChat : basePServerMsg
    {
        static pServerMsgChat g_msglogin = null;
        public pServerMsgChat()
        {
            // 服务器返回
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_playTalk;
        }

        public static pServerMsgChat getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new pServerMsgChat();
            }

            return g_msglogin;
        }

        override public void handle(NetIncomingMessage msg)
        {
            sendMsgToAllOkPlayer(msg, false);

        }
    }
}
