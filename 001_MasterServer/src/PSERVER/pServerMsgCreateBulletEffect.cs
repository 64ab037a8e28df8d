/*
 * Relays the create-or-destroy bullet effect message unchanged to the room, using the inherited
 * sendMsgToAllOkPlayer with the message alone. One shared instance is created lazily by getMe.
 */
using Lidgren.Network;
using MSCommon;
using PCommon;


namespace PSERVER
{
    class pServerMsgCreateBulletEffect : basePServerMsg
    {
        static pServerMsgCreateBulletEffect g_msglogin = null;

        public pServerMsgCreateBulletEffect()
        {
            // 服务器返回
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_CreateDestroyBulletEffect;
        }

        public static pServerMsgCreateBulletEffect getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new pServerMsgCreateBulletEffect();
            }

            return g_msglogin;
        }

        override public void handle(NetIncomingMessage msg)
        {
            sendMsgToAllOkPlayer(msg);
        }

    }
}
