/*
 * Relays object-update messages unchanged to the room through the inherited sendMsgToAllOkPlayer,
 * passing false as its flag. getMe lazily creates the one shared instance.
 */
using Lidgren.Network;
using MSCommon;
using PCommon;


namespace PSERVER
{
    class pServerMsgOBjSync : basePServerMsg
    {
        static pServerMsgOBjSync g_msglogin = null;
        public pServerMsgOBjSync()
        {
            // 服务器返回
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_ObjectUpdate;
        }

        public static pServerMsgOBjSync getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new pServerMsgOBjSync();
            }

            return g_msglogin;
        }

        override public void handle(NetIncomingMessage msg)
        {
            sendMsgToAllOkPlayer(msg,false);
        }

    }
}
