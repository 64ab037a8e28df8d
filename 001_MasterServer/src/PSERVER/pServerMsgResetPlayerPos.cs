/*
 * Answers a client's position-reset request. handle reads the player id and finds its index in
 * pServerRoomMgr.roomPlayerIndex, then looks up the room player by that id. SendPosToClient writes
 * the type as a short, then the index as an Int32, and hands the message to sendMsg for that
 * player.
 */
using Lidgren.Network;
using MSCommon;
using System;

namespace PSERVER
{
    /// <summary>
    /// 客户端请求重置位置
    /// </summary>
    class pServerMsgResetPlayerPos : basePServerMsg
    {
        private static pServerMsgResetPlayerPos Instance;

        public pServerMsgResetPlayerPos()
        {
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_ResetPlayerPos;
        }

        public static pServerMsgResetPlayerPos getMe()
        {
            if (Instance == null)
            {
                Instance = new pServerMsgResetPlayerPos();
            }
            return Instance;
        }

        void SendPosToClient(int index,pServerRoomPlayer _player)
        {
            // This message is created from masterServer_P2PMgr's m_p2pNet directly rather than
            // through createOutMessage.
            NetOutgoingMessage outMsg = masterServer_P2PMgr.getMe().m_p2pNet.CreateMessage();
            outMsg.Write((short)m_e_type);
            outMsg.Write(index);
            sendMsg(_player, outMsg);
        }
        public override void handle(NetIncomingMessage msg)
        {
            int playid = msg.ReadInt32();
            // The index is whatever IndexOf returns for this id, with no check before it is sent.
            int index = pServerRoomMgr.getMe().roomPlayerIndex.IndexOf(playid);
            pServerRoomPlayer _player = pServerRoomMgr.getMe().m_roomplayerMap.getDataByKey(playid);
            SendPosToClient(index, _player);
        }

    }

}
