/*
 * Registers or refreshes a player from a login message and acknowledges it. handle reads the
 * player details and adds a room record when the id is new. It then overwrites that record's
 * fields and sends back a reply that carries only the type header. The first player to log in also
 * triggers the switch to the 4v4 fight room scene.
 */
using Lidgren.Network;
using UnityEngine;
namespace Mode4v4
{
    class M4v4ServerMsgLogin : base4v4ServerMsg
    {
        static M4v4ServerMsgLogin g_msglogin;
        public M4v4ServerMsgLogin()
		{
            m_e_type = MSCommon.Mode4v4ServerMessageType.client_logic_login;
		}
		
		public static M4v4ServerMsgLogin getMe()
		{
            if (g_msglogin == null)
		    {
                g_msglogin = new M4v4ServerMsgLogin();
		    }
            return g_msglogin;
		}
		public override void shutdown()
		{
            g_msglogin=null;
		}
        public void send(M4v4ServerRoomPlayer _player)
        {
            NetOutgoingMessage msg = createOutMessage();
            msg.Write((short)(int)m_e_type);
            sendMsg(_player, msg);
        }
        //=========================================== 收发处理 ==============================================//
        public void handle(NetIncomingMessage msg,NetConnection netConnection)
        {
            logMgr.log("******handle PServer Login**********");
            int playid = msg.ReadInt32(); // 指定玩家ID
            string name = msg.ReadString(); // 指定玩家名字
            string pifu = msg.ReadString(); // 指定玩家皮肤
            string touxiang = msg.ReadString(); // 指定玩家头像
            int level = msg.ReadInt32();
            int ladderscore = msg.ReadInt32();
            M4v4ServerRoomPlayer player = M4v4ServerRoomMgr.getMe().getPlayer(playid);
            if (player == null)
            {
                player = new M4v4ServerRoomPlayer();
                player.m_netConnect_pClient = netConnection;
                player.m_playid = playid;
                netConnection.playid = playid;
                M4v4ServerRoomMgr.getMe().addPlayer(player);
            }
            // These assignments run for new and returning players alike, so a login with an
            // existing id replaces the stored connection and profile data.
            player.m_netConnect_pClient = netConnection;
            player.m_playid = playid;
            netConnection.playid = playid;
            player.m_playname = name;
            player.m_pifu = pifu;
            player.m_touxiang = touxiang;
            player.m_level = level;
            player.m_LadderScore = ladderscore;
            player.m_islogin = true;

            // This check runs after addPlayer, so the count is 1 only when this is the sole
            // player. A sole player who logs in again also triggers the scene change.
            if (M4v4ServerRoomMgr.getMe().getPlayerNum() == 1)
            {
                Singleton<ScenesMgr>.getMe().chanageScene("切换4v4地图", "4v4", E_SceneType.e_4v4FightRoom, null);
            }
            send(player);
            
        }
    }

}
