/*
 * Relays the boss-plane message unchanged to the room through the inherited sendMsgToAllOkPlayer
 * with the flag true. getMe creates one shared instance on first use, and the constructor fixes
 * its type.
 */
using Lidgren.Network;
using MSCommon;
using PCommon;


namespace PSERVER
{
    class pServerMsgPlaneBoss : basePServerMsg
    {
        static pServerMsgPlaneBoss Instance = null;

        public pServerMsgPlaneBoss()
        {
            // 服务器返回
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_server_BossPlane;
        }

        public static pServerMsgPlaneBoss getMe()
        {
            if (Instance == null)
            {
                Instance = new pServerMsgPlaneBoss();
            }

            return Instance;
        }

        override public void handle(NetIncomingMessage msg)
        {
            sendMsgToAllOkPlayer(msg, true);
        }
    }
}
