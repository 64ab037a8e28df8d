/*
 * Singleton handler for client_logic_server_ResetObject: each received message is relayed to
 * players with m_ischangeok set and, with isServer true, also queued into local processing through
 * clientMsgMgr.
 */
namespace PSERVER {
    class PServerMsgResetSyncObject : basePServerMsg {
        static PServerMsgResetSyncObject g_msglogin;
        public PServerMsgResetSyncObject() {
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_server_ResetObject;
        }
        public static PServerMsgResetSyncObject getMe() {
            if (g_msglogin == null) {
                g_msglogin = new PServerMsgResetSyncObject();
            }
            return g_msglogin;
        }
        public override void handle(Lidgren.Network.NetIncomingMessage msg) {
            sendMsgToAllOkPlayer(msg, true);
        }
    }
}
