/*
 * Takes a player out of the room and tells the others. exit announces the departure, closes and
 * deletes the player if it is found, and switches the server to ServerWaitScene once no players
 * remain.
 */
using Lidgren.Network;
using MSCommon;
using PCommon;

namespace PSERVER
{
    class pServerMsgPlayerExitPServer : basePServerMsg
    {
        static pServerMsgPlayerExitPServer g_msglogin = null;
        public pServerMsgPlayerExitPServer()
        {
            // 服务器返回
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_PlayerExit;
        }

        public static pServerMsgPlayerExitPServer getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new pServerMsgPlayerExitPServer();
            }
            return g_msglogin;
        }

        public void SendPlayerExitToOtherClient(int playid)
        {
            //发 玩家退出
            NetOutgoingMessage _sendMessage_language = createOutMessage();
            _sendMessage_language.Write((short)m_e_type);
            _sendMessage_language.Write(playid);
            // The announcement holds the type and the player id. After it is sent, the master
            // server is told the room id as a string.
            sendMsgToAll(_sendMessage_language, true);

            MasterServer.msgplayExitRoom.getMe().send(playid, ""+ ServerMgr.getMe().m_roomId);
        }


        override public void handle(NetIncomingMessage msg)
        {
            int _playid = msg.ReadInt32();

            exit(_playid);
        }


        public void exit(int playid)
        {
            // Both notices go out before the room lookup, so they are sent even for an id that is
            // not in the room.
            SendPlayerExitToOtherClient(playid);

            pServerRoomPlayer _player = pServerRoomMgr.getMe().getPlayer(playid);
            if (_player != null)
            {
                _player.onClose();
                pServerRoomMgr.getMe().deletePlayer(_player);
            }

            //如果房间里 没人了 那么进入休息状态
            if (pServerRoomMgr.getMe().getPlayerNum() <= 0)
            {
                pServerMsgChangeMap.getMe().chanagemap("房间注销 ", "ServerWaitScene");
            }
        }
    }
}
