/*
 * Admits a client to the room. handle reads the login fields, then either turns the client away
 * when the room is full or creates or updates its pServerRoomPlayer, and answers through send.
 * When the room holds one player, the login also triggers the pClientMsgHuangguan broadcast and a
 * change to the next map from MapManager.
 */
using Lidgren.Network;
using MSCommon;
using PCommon;

namespace PSERVER
{
    class clientServerMsgLogin : basePServerMsg
    {
        static clientServerMsgLogin g_msglogin = null;
        public clientServerMsgLogin()
        {
            // 服务器返回
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_server_login;
        }

        public static clientServerMsgLogin getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new clientServerMsgLogin();
            }

            return g_msglogin;
        }
        

        //发送 登陆  //玩家登录  
        public bool send(pServerRoomPlayer _player,bool isdead,bool connectstate)
        {
            NetOutgoingMessage _sendMessage = createOutMessage();
            _sendMessage.Write((short)m_e_type);

            _sendMessage.Write(isdead);
            _sendMessage.Write(connectstate);
            sendMsg_new(_player, _sendMessage);

            return true;
        }

        //处理 登陆  //值得注意的是 登陆 是自己给自己发的 所以 消息携带了 自己 ID
        public void handle(NetIncomingMessage msg,NetConnection netConnection)
        {
            logMgr.log("handle PServer Login");
            // The fields are read in a fixed order: id, name, the strings kept as m_pifu and
            // m_touxiang, then level. The sending client must write them in that same order.
            int _playid = msg.ReadInt32();

            string _playname = msg.ReadString();
            string _pifu = msg.ReadString();
            string _touxiang = msg.ReadString();
            int _level = msg.ReadInt32();
            

            // Only ids not already in the room are rejected, so a known player can reconnect. With
            // a limit of 4 and 4 players present, id 7 is refused while an existing id 3 carries
            // on. The temporary player object used for the refusal is never added to the room.
            if (pServerRoomMgr.getMe().getPlayerNum() >= MasterServer.msgsetMaxPlaySize.getMe().m_maxplaysize
                && pServerRoomMgr.getMe().getPlayer(_playid) == null)
            {
                //返回服务器 返回客户端人满了
                pServerRoomPlayer _playerRev = new pServerRoomPlayer();             
                _playerRev.m_netConnect_pClient = netConnection;
                _playerRev.m_playid = _playid;

                send(_playerRev, true, false);
                return;
            }
            
            pServerRoomPlayer _player = pServerRoomMgr.getMe().getPlayer(_playid);
            if (_player==null)
            {
                _player = new pServerRoomPlayer();
                _player.m_netConnect_pClient = netConnection;
                _player.m_playid = _playid;
                netConnection.playid = _playid;
                pServerRoomMgr.getMe().addPlayer(_player);

            }

            _player.m_netConnect_pClient = netConnection;
            _player.m_playid = _playid;
            netConnection.playid = _playid;
            _player.m_playname = _playname;
            _player.m_pifu = _pifu;
            _player.m_touxiang = _touxiang;
            _player.m_level = _level;

            _player.m_islogin = true;


            // The count is taken after adding the player. It is 1 for the first player, and also
            // when the room's only player logs in again.
            if (pServerRoomMgr.getMe().getPlayerNum() == 1)
            {
                pClientMsgHuangguan.getMe().m_huangguan_playid = _playid;
                pClientMsgHuangguan.getMe().sendHuangguan();
                _player.m_bComing_half = false;
                // 随机地图
                string senceName = MapManager.Instance.GetNextMapName();
                pClientMsgChangeMap.getMe().SendChangeMapMsgToAllClient(senceName);
            }
            else
            {
                _player.m_bComing_half = true;
            }

            send(_player, _player.m_bComing_half, true);
        }
    }
}
