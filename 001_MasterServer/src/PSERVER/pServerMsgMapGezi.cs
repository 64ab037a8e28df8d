/*
 * Relays the map-grid message unchanged to the room through the inherited sendMsgToAllOkPlayer,
 * passing false as its flag. getMe lazily creates one shared instance.
 */
using Lidgren.Network;
using MSCommon;
using PCommon;

namespace PSERVER
{
    class pServerMsgMapGezi : basePServerMsg
    {
        static pServerMsgMapGezi g_msglogin = null;

        public pServerMsgMapGezi()
        {
            // 服务器返回
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_MapGezi;
        }

        public static pServerMsgMapGezi getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new pServerMsgMapGezi();
            }

            return g_msglogin;
        }

        override public void handle(NetIncomingMessage msg)
        {
            sendMsgToAllOkPlayer(msg, false);
        }

    }
}
