/*
 * Singleton handler for client_logic_server_BossLavaTortoise: each received message is relayed to
 * players with m_ischangeok set. Because isServer is passed as true, it is also queued back into
 * local processing through clientMsgMgr.
 */
using MSCommon;
using Lidgren.Network;
using UnityEngine;

namespace PSERVER
{
    class pServerMsgBossLavaTortoise : basePServerMsg
    {
        static pServerMsgBossLavaTortoise Instance;
        public pServerMsgBossLavaTortoise()
        {
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_server_BossLavaTortoise;
        }

        public static pServerMsgBossLavaTortoise getMe()
        {
            if (Instance == null)
            {
                Instance = new pServerMsgBossLavaTortoise();
            }
            return Instance;
        }

        public override void handle(NetIncomingMessage msg)
        {
            sendMsgToAllOkPlayer(msg, true);
        }
    }
}
