/*
 * Broadcasts a player's level, exp and gold update to the game clients. msgplayFightReward calls
 * send after a fight reward arrives, and handle ignores incoming messages of this type. send
 * writes the type as a short and then six Int32 values, and passes the message to sendMsgToAll.
 */
using MSCommon;
using Lidgren.Network;

namespace PSERVER
{
    /// <summary>
    /// 玩家升级
    /// </summary>
    class pServerMsgUpdataLevelGoldExp : basePServerMsg
    {
        private static pServerMsgUpdataLevelGoldExp Instance = null;
 
        public pServerMsgUpdataLevelGoldExp()
        {
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_updataLevel;
        }

        public static pServerMsgUpdataLevelGoldExp getMe()
        {
            if (Instance == null)
            {
                Instance = new pServerMsgUpdataLevelGoldExp();
            }
            return Instance;
        }

        public override void handle(NetIncomingMessage msg)
        {

        }

        public void send(int playid, int level,int curexp,int gold,int addgold,int addexp)
        {
            NetOutgoingMessage sendMsg = createOutMessage();
            // Clients read the fields in this order: playid, level, curexp, gold, addgold, addexp.
            // Reordering them breaks the format.
            sendMsg.Write((short)m_e_type);
            sendMsg.Write(playid);
            sendMsg.Write(level);
            sendMsg.Write(curexp);
            sendMsg.Write(gold);
            sendMsg.Write(addgold);
            sendMsg.Write(addexp);
            sendMsgToAll(sendMsg, true);
        }
    }

}
