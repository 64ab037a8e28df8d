/*
 * Relays a spacebaseAim message. handle forwards the incoming message unread and unchanged to
 * sendMsgToAllOkPlayer with true.
 */
using MSCommon;
using Lidgren.Network;

namespace PSERVER
{
    class pServerMsgSpace_baseAim : basePServerMsg
    {
        static pServerMsgSpace_baseAim g_msglogin = null;
        public pServerMsgSpace_baseAim()
        {
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_spacebaseAim;
        }
        public static pServerMsgSpace_baseAim getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new pServerMsgSpace_baseAim();
            }
            return g_msglogin;
        }
        public override void handle(NetIncomingMessage msg)
        {
            sendMsgToAllOkPlayer(msg, true);
        }

    }
  
}
