/*
 * Relays object-state messages unchanged to the room through the inherited sendMsgToAllOkPlayer,
 * passing true as its flag. The constructor fixes the type, and getMe creates one shared instance
 * on first use.
 */
using Lidgren.Network;
using MSCommon;
using PCommon;



namespace PSERVER
{
    class pServerMsgOBjState : basePServerMsg
    {
        static pServerMsgOBjState g_msglogin = null;
        public pServerMsgOBjState()
        {
            // 服务器返回
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_ObjectState;
        }

        public static pServerMsgOBjState getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new pServerMsgOBjState();
            }

            return g_msglogin;
        }

        override public void handle(NetIncomingMessage msg)
        {
            sendMsgToAllOkPlayer(msg, true);
        }

    }
}
