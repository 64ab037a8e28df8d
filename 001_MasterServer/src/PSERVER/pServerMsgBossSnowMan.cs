/*
 * Singleton handler for client_logic_server_BossSnowMan: each received message is relayed to
 * players with m_ischangeok set and, with isServer true, also queued into local processing through
 * clientMsgMgr.
 */
using MSCommon;
using Lidgren.Network;
using UnityEngine;

namespace PSERVER
{
    class pServerMsgBossSnowMan : basePServerMsg
    {
        static pServerMsgBossSnowMan Instance;
        public pServerMsgBossSnowMan()
        {
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_server_BossSnowMan;
        }

        public static pServerMsgBossSnowMan getMe()
        {
            if (Instance == null)
            {
                Instance = new pServerMsgBossSnowMan();
            }
            return Instance;
        }

        public override void handle(NetIncomingMessage msg)
        {
            sendMsgToAllOkPlayer(msg, true);
        }
    }
}
