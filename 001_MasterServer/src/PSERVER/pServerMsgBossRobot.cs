/*
 * Singleton handler for client_logic_server_BossRobot: each received message is relayed to players
 * with m_ischangeok set and, with isServer true, also queued into local processing through
 * clientMsgMgr.
 */
using MSCommon;
using Lidgren.Network;
using UnityEngine;

namespace PSERVER
{
    class pServerMsgBossRobot : basePServerMsg
    {
        static pServerMsgBossRobot Instance;
        public pServerMsgBossRobot()
        {
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_server_BossRobot;
        }

        public static pServerMsgBossRobot getMe()
        {
            if (Instance == null)
            {
                Instance = new pServerMsgBossRobot();
            }
            return Instance;
        }

        public override void handle(NetIncomingMessage msg)
        {
            sendMsgToAllOkPlayer(msg, true);
        }
    }
}
