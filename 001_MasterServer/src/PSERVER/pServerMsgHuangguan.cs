/*
 * Relays the incoming message of this type unchanged to everyone through the inherited
 * sendMsgToAll. On the sending side, clientServerMsgLogin raises the matching message through
 * pClientMsgHuangguan when the room has one player.
 */
using Lidgren.Network;
using MSCommon;
using PCommon;

namespace PSERVER
{
    class pServerMsgHuangguan : basePServerMsg
    {
        static pServerMsgHuangguan g_msglogin = null;

        public pServerMsgHuangguan()
        {
            // 服务器返回
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_huangguan;
        }

        public static pServerMsgHuangguan getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new pServerMsgHuangguan();
            }

            return g_msglogin;
        }

        override public void handle(NetIncomingMessage msg)
        {
            sendMsgToAll(msg);
        }
    }
}
