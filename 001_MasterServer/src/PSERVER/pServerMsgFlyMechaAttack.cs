/*
 * Relays the fly-mecha attack message unchanged through the inherited sendMsgToAll, called with
 * the message alone. One shared instance is created lazily by getMe, and its constructor fixes the
 * type.
 */
using Lidgren.Network;
using MSCommon;
using PCommon;

namespace PSERVER
{
    class pServerMsgFlyMechaAttack : basePServerMsg
    {
        static pServerMsgFlyMechaAttack g_msglogin = null;
        public pServerMsgFlyMechaAttack()
        {
            // 服务器返回
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_FlyMechaAttack;
        }

        public static pServerMsgFlyMechaAttack getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new pServerMsgFlyMechaAttack();
            }

            return g_msglogin;
        }

        override public void handle(NetIncomingMessage msg)
        {
            sendMsgToAll(msg);
        }
    }
}
