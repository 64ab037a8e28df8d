/*
 * Relays the fly-mecha death message unchanged through the inherited sendMsgToAll, called with the
 * message alone. getMe lazily creates one shared instance, whose constructor fixes the type.
 */
using Lidgren.Network;
using MSCommon;
using PCommon;

namespace PSERVER
{
    class pServerMsgFlyMechaDead : basePServerMsg
    {
        static pServerMsgFlyMechaDead g_msglogin = null;
        public pServerMsgFlyMechaDead()
        {
            // 服务器返回
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_FlyMechadead;
        }

        public static pServerMsgFlyMechaDead getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new pServerMsgFlyMechaDead();
            }

            return g_msglogin;
        }

        override public void handle(NetIncomingMessage msg)
        {
            sendMsgToAll(msg);
        }
    }
}
