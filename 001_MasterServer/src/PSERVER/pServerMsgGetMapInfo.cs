/*
 * Answers a client's map-info request with the current scene name, unless pClientMsgGameOver
 * reports that the game is over.
 */
using System;
using Lidgren.Network;
using MSCommon;
using PCommon;

namespace PSERVER
{
    class pServerMsgGetMapInfo : basePServerMsg
    {
        static pServerMsgGetMapInfo Instance = null;

        public pServerMsgGetMapInfo()
        {
            // 服务器返回
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_server_getMapInfo;
        }

        public static pServerMsgGetMapInfo getMe()
        {
            if (Instance == null)
            {
                Instance = new pServerMsgGetMapInfo();
            }

            return Instance;
        }

        public bool SendChangeMapMsgToOne(string senceName, ChangeSencesType changeSencesType, Int64 identifier_id)
        {

            
            return true;
        }
        

        //发送 地图给客户端
        override public void handle(NetIncomingMessage msg)
        {
            // While the game is over, nothing is read or sent, and that includes the seed
            // broadcast.
            if (pClientMsgGameOver.getMe().IsGameOver())
            {
                return;
            }

            // The seed goes to the whole room before the requester gets its scene name. As a
            // result, every request also resends the seed to everyone.
            pServerMsgCreateAutoMap.getMe().SendMsgToClient();

            int _playid = msg.ReadInt32();

            pServerRoomPlayer _play = pServerRoomMgr.getMe().getPlayer(_playid);

            logMgr.log("发送地图信息"+ Singleton<pClientRoomMgr>.Instance.m_sceneName);

            NetOutgoingMessage _sendMessage = createOutMessage();
            _sendMessage.Write((short)m_e_type);

            // This is the name last stored by pServerMsgChangeMap.chanagemap.
            _sendMessage.Write(Singleton<pClientRoomMgr>.Instance.m_sceneName);
            
            sendMsg(_play, _sendMessage);

        }

    }
}
