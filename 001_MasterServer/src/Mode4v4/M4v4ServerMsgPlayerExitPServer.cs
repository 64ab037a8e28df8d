/*
 * Handles a player leaving a running 4v4 match, either from a PlayerExit message or from
 * M4v4ServerMgr when a connection drops. exit closes the player's room entry and recounts the
 * remaining players per team. It ends the game when either team is empty and shuts the room down
 * when nobody is counted. SendPlayerExitToOtherClient broadcasts the exit and then calls
 * _4v4diaoxian.
 */
using Lidgren.Network;
using UnityEngine;
using MSCommon;

namespace Mode4v4
{
    internal class M4v4ServerMsgPlayerExitPServer : base4v4ServerMsg
    {
        private static M4v4ServerMsgPlayerExitPServer g_msglogin;
        public M4v4ServerMsgPlayerExitPServer()
        {
            m_e_type = Mode4v4ServerMessageType.PlayerExit;
        }
        public static M4v4ServerMsgPlayerExitPServer getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new M4v4ServerMsgPlayerExitPServer();
            }
            return g_msglogin;
        }
        public override void shutdown()
        {
            g_msglogin = null;
        }

        public void SendPlayerExitToOtherClient(int playid)
        {
            NetOutgoingMessage outmsg = createOutMessage();
            outmsg.Write((short)m_e_type);
            outmsg.Write(playid);
            sendMsgToAll(outmsg, true);

            _4v4._4v4diaoxian.getMe().send(playid);
        }

        public override void handle(NetIncomingMessage msg)
        {
            int thisplayerid = msg.ReadInt32();

            exit(thisplayerid);
        }

        public void exit(int playid)
        {
            // -1 is treated as no player. An exit also does nothing when there is no current
            // M4v4Mgr (tested with Unity's implicit bool) or the game has not started.
            if (playid == -1)
            {
                return;
            }

            if (!SingletonCurScene<M4v4Mgr>.getMe())
            {
                return;
            }

            if (SingletonCurScene<M4v4Mgr>.getMe().GetGameStart() == false)
            {
                return;
            }

            M4v4ServerRoomPlayer thisroomplayer = M4v4ServerRoomMgr.getMe().getPlayer(playid);
            if (thisroomplayer != null)
            {
                thisroomplayer.onClose();
            }

            int roomplayercunt = 0;
            int redteamnum = 0;
            int blueteamnum = 0;

            // Counts the players still in the map, skipping any with m_IsTaopao set. A player on
            // neither team adds to roomplayercunt but to neither team count.
            for (int i = 0; i < M4v4ServerRoomMgr.getMe().m_roomplayerMap.Count; i++)
            {
                var _roomplayer = M4v4ServerRoomMgr.getMe().m_roomplayerMap.getDataByIndex(i);

                if (_roomplayer.m_IsTaopao)
                {
                    continue;
                }

                if (_roomplayer.m_team == ETeam.红队)
                {
                    redteamnum++;
                }
                else if (_roomplayer.m_team == ETeam.蓝队)
                {
                    blueteamnum++;
                }

                roomplayercunt++;
            }

            // The player is removed only when RandomFIghtMgr.m_isCan is set, and only after
            // counting. deletePlayer may itself shut the room down when the map becomes empty.
            if (RandomFIghtMgr.getMe().m_isCan)
            {
                M4v4ServerRoomMgr.getMe().deletePlayer(thisroomplayer);
            }

            logMgr.log("M4v4ServerRoomMgr.getMe().m_roomplayerMap:" + M4v4ServerRoomMgr.getMe().m_roomplayerMap.Count);
            logMgr.log("bluenum:" + blueteamnum);
            logMgr.log("rednum:" + redteamnum);

            // Example: with 2 red and 0 blue counted, the game is set over. With 0 counted in
            // total, the room is also shut down.
            if (blueteamnum == 0 || redteamnum == 0)
            {
                SingletonCurScene<M4v4Mgr>.getMe().SetGameOver();
            }

            if (roomplayercunt == 0)
            {
                Singleton<M4v4ServerMgr>.getMe().shutdown();
            }
        }
    }
}
