/*
 * Singleton handler for client_logic_creatboom: each received message is relayed to every player
 * with m_ischangeok set, with no copy fed back into local processing.
 */
namespace PSERVER {
    class pServerCreateBoomDan : basePServerMsg {
        static pServerCreateBoomDan Instance;
        public pServerCreateBoomDan() {
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_creatboom;
        }

        public static pServerCreateBoomDan getMe() {
            if (Instance == null) {
                Instance = new pServerCreateBoomDan();
            }
            return Instance;
        }
        public override void handle(Lidgren.Network.NetIncomingMessage msg) {
            sendMsgToAllOkPlayer(msg);
        }
    }
}
