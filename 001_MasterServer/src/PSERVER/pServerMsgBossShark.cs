/*
 * Singleton handler for client_logic_server_BossShark: each received message is relayed to players
 * with m_ischangeok set and, with isServer true, also queued into local processing through
 * clientMsgMgr.
 */
using MSCommon;
using Lidgren.Network;
using UnityEngine;

namespace PSERVER
{
    class pServerMsgBossShark : basePServerMsg
    {
        static pServerMsgBossShark Instance;
        public pServerMsgBossShark()
        {
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_server_BossShark;
        }

        public static pServerMsgBossShark getMe()
        {
            if (Instance == null)
            {
                Instance = new pServerMsgBossShark();
            }
            return Instance;
        }

        public override void handle(NetIncomingMessage msg)
        {
            sendMsgToAllOkPlayer(msg, true);
        }
    }
}
