/*
 * Builds and broadcasts the list of players to spawn. Any incoming message of this type, whatever
 * it contains, makes the server write one message describing every room player and send it to the
 * room with the flag true.
 */
using Lidgren.Network;
using MSCommon;
using PCommon;
using UnityEngine;

namespace PSERVER
{
    class pServerMsgCreatePlayer : basePServerMsg
    {
        static pServerMsgCreatePlayer g_msglogin = null;

        public pServerMsgCreatePlayer()
        {
            // 服务器返回
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_CreatePlayer;
        }

        public static pServerMsgCreatePlayer getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new pServerMsgCreatePlayer();
            }

            return g_msglogin;
        }

        //服务器 生成 人 给所有客户端 client netplay
        public bool SendCreatePlayerMsgToAllClient()
        {
            //服务器的话 要产生所有 客户端 创建玩家的消息
            NetOutgoingMessage _sendMessage = createOutMessage();
            _sendMessage.Write((short)m_e_type);                        //消息类型

            int _playernum = pServerRoomMgr.getMe().getPlayerNum();

            // Receivers read this count, then that many records. Each record holds id, level,
            // name, the m_touxiang and m_pifu strings, m_bComing_half, x, y and z, and m_useItem
            // as an int.
            _sendMessage.Write(_playernum);                          //多少个消息
            // Starts at -1 and is increased before use, so the first player gets spawn slot 0, the
            // second gets slot 1, and so on.
            int _index = -1;

            //给所有客户端 发送 创建 玩家的消息
            for (int i = 0; i < pServerRoomMgr.getMe().m_roomplayerMap.Count; i++)
            {
                var _play = pServerRoomMgr.getMe().m_roomplayerMap.getDataByIndex(i);
                _index++;
                _sendMessage.Write(_play.m_playid);
                _sendMessage.Write(_play.m_level);
                _sendMessage.Write(_play.m_playname);
                _sendMessage.Write(_play.m_touxiang);
                _sendMessage.Write(_play.m_pifu);

                _sendMessage.Write(_play.m_bComing_half);

                Vector3 _myV3 = new Vector3(0, 0, 0);
                Transform _tf = PlayerFallTrans.getBirthPos(_index);

                // When getBirthPos returns no transform for the slot, the player's position is
                // written as the origin (0, 0, 0).
                if (_tf != null)
                {
                    _myV3 = _tf.position;
                }

                _sendMessage.Write(_myV3.x);
                _sendMessage.Write(_myV3.y);
                _sendMessage.Write(_myV3.z);

                _sendMessage.Write((int)_play.m_useItem);


            }

            sendMsgToAllOkPlayer(_sendMessage,true);

            return true;
        }

        override public void handle(NetIncomingMessage msg)
        {
            SendCreatePlayerMsgToAllClient();

        }
    }
}
