/*
 * Serializes the whole room roster and broadcasts it to all clients, including the weapon each
 * player currently holds in the scene. Any incoming message of this type triggers a fresh
 * broadcast with the reset flag at 0.
 */
using Lidgren.Network;
using UnityEngine;
namespace Mode4v4
{
    class M4v4ServerMsgCreatePlayer : base4v4ServerMsg
    {
        static M4v4ServerMsgCreatePlayer g_msglogin;
        public M4v4ServerMsgCreatePlayer()
		{
			m_e_type = MSCommon.Mode4v4ServerMessageType.client_logic_CreatePlayer;
		}
		
		public static M4v4ServerMsgCreatePlayer getMe()
		{
            if (g_msglogin == null)
		    {
                g_msglogin = new M4v4ServerMsgCreatePlayer();
		    }
            return g_msglogin;
		}
		public override void shutdown()
		{
            g_msglogin=null;
		}
        /// <summary>
        /// reset is narrowed to one byte, so only values from 0 to 255 go through unchanged.
        /// </summary>
        public void SendCreatePlayerMsgToAllClient(int reset=0)
        {
            NetOutgoingMessage msg = createOutMessage();
            msg.Write((short)(int)m_e_type);
            msg.Write((byte)reset);
            // The count byte comes from getPlayerNum, while the loop below writes one entry for
            // every item in m_roomplayerMap.
            msg.Write((byte)M4v4ServerRoomMgr.getMe().getPlayerNum());
            for (int i = 0; i < M4v4ServerRoomMgr.getMe().m_roomplayerMap.Count; i++)
            {
                M4v4ServerRoomPlayer player = M4v4ServerRoomMgr.getMe().m_roomplayerMap.getDataByIndex(i);
                msg.Write(player.m_playid);
                msg.Write(player.m_level);
                msg.Write(player.m_playname);
                msg.Write(player.m_touxiang);
                msg.Write(player.m_pifu);
                msg.Write((int)player.m_WeaponMain);
                msg.Write((int)player.m_WeaponFu);
                // The current weapon comes from the in-game player object. 0 is written when that
                // object is not found or holds no weapon, so every entry has the same number of
                // fields.
                Player_4v4 playerInGame = p4v4ClientRoomMgr.getMe().getPlayer(player.m_playid);
                if (playerInGame)
                {
                    if (playerInGame.m_BehaviorControl.m_HasWeapon)
                    {
                        msg.Write((int)playerInGame.m_BehaviorControl.m_weapon.m_WeaponType);
                    }
                    else
                    {
                        msg.Write(0);
                    }
                }
                else
                {
                    msg.Write(0);
                }

                msg.Write((byte)player.m_team);
            }

            sendMsgToAll(msg, true);
        }
        //=========================================== 收发处理 ==============================================//
        
        public override void handle(NetIncomingMessage msg)
		{
            SendCreatePlayerMsgToAllClient(0);
		}
    }

}
