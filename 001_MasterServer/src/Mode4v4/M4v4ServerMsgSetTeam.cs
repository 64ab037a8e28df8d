/*
 * Applies a client's team choice to its room player. It reads an Int32 player id and a one-byte
 * ETeam, then sets m_team, which death scoring and the exit team counts rely on. Unknown ids are
 * ignored.
 */
using Lidgren.Network;
using UnityEngine;
using MSCommon;

namespace Mode4v4
{
    internal class M4v4ServerMsgSetTeam : base4v4ServerMsg
    {
        private static M4v4ServerMsgSetTeam g_msglogin;
        public M4v4ServerMsgSetTeam()
        {
            m_e_type = Mode4v4ServerMessageType.SetTeam;
        }
        public static M4v4ServerMsgSetTeam getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new M4v4ServerMsgSetTeam();
            }
            return g_msglogin;
        }

        public override void shutdown()
        {
            g_msglogin = null;
        }

        public override void handle(NetIncomingMessage msg)
        {
            int playerid = msg.ReadInt32();
            ETeam e_Team = (ETeam)msg.ReadByte();

            M4v4ServerRoomPlayer _roomplayer = M4v4ServerRoomMgr.getMe().getPlayer(playerid);
            if (_roomplayer == null)
            {
                return;
            }

            _roomplayer.m_team = e_Team;
        }
    }
}
