/*
 * Handles a player's death on the server: it broadcasts the death, schedules the respawn, and
 * updates kills, deaths, team score and gold. SendDeath is the entry point. Compute does the
 * bookkeeping and then sends the gold and dead-update messages through their own handler
 * singletons.
 */
using Lidgren.Network;
using UnityEngine;
using MSCommon;

namespace Mode4v4
{
    internal class M4v4ServerMsgPlayerDeath : base4v4ServerMsg
    {
        private static M4v4ServerMsgPlayerDeath Instance;

        public M4v4ServerMsgPlayerDeath()
        {
            m_e_type = Mode4v4ServerMessageType.PlayerDeath;
        }

        public static M4v4ServerMsgPlayerDeath getMe()
        {
            if (Instance == null)
            {
                Instance = new M4v4ServerMsgPlayerDeath();
            }

            return Instance;
        }

        public override void shutdown()
        {
            Instance = null;
        }

        public void SendDeath(int playerid, E_AttackObjType e_AttackObjType, int AttackPlayerid, E_WeaponType e_WeaponType)
        {
            NetOutgoingMessage outmsg = createOutMessage();
            outmsg.Write((short)m_e_type);
            outmsg.Write(playerid);
            // The death broadcast goes out before the lookup, so it is sent even for an id not in
            // the room.
            sendMsgToAll(outmsg, true);

            M4v4ServerRoomPlayer diePlayer = M4v4ServerRoomMgr.getMe().getPlayer(playerid);
            if (diePlayer == null)
            {
                return;
            }

            // When RandomFIghtMgr.m_isCan is set, the respawn is sent at once. Otherwise a
            // one-shot 3-second timer sends it, unless the player has m_IsTaopao set;
            // SendResurgence looks the player up again when the timer fires.
            if (RandomFIghtMgr.getMe().m_isCan)
            {
                M4v4ServerMsgResurgence.getMe().SendResurgence(playerid);
            }
            else
            {
                if (!diePlayer.m_IsTaopao)
                {
                    Singleton<TimerMgr>.getMe().CreateTimer(
                        new TimerHandler(() => { M4v4ServerMsgResurgence.getMe().SendResurgence(playerid);  }), 3.0f, 1);
                }
            }

            Compute(playerid, e_AttackObjType, AttackPlayerid, e_WeaponType);
        }

        /// <summary>
        /// Example: red player 5 kills blue player 9. Player 9 gets BeKill and BeKillOtherTeam,
        /// player 5 gets KillOtherTeamPlayer, red gets AddScore, and the update carries 5's
        /// m_allKillNum and m_ContinuousKillNum. A same-team kill calls KillSelfTeamPlayer and adds
        /// no score. A self-kill still reports m_allKillNum but leaves killcontinuenum at 0. An
        /// unknown killer leaves both at 0.
        /// </summary>
        private void Compute(int playerid, E_AttackObjType e_AttackObjType, int killthisplayerid, E_WeaponType e_WeaponType)
        {
            int killnum = 0;
            int deathnum = 0;
            int killcontinuenum = 0;
            
            M4v4ServerRoomPlayer diePlayer = M4v4ServerRoomMgr.getMe().getPlayer(playerid);
            if (diePlayer == null)
            {
                return;
            }

            diePlayer.BeKill();
            deathnum = diePlayer.m_deathnum;

            M4v4ServerRoomPlayer killPlayer = M4v4ServerRoomMgr.getMe().getPlayer(killthisplayerid);
            if (killPlayer != null && diePlayer != killPlayer)
            {
                if (killPlayer.m_team == diePlayer.m_team)
                {
                    killPlayer.KillSelfTeamPlayer();
                }
                else
                {
                    killPlayer.KillOtherTeamPlayer();
                    SingletonCurScene<M4v4Mgr>.getMe().AddScore(killPlayer.m_team);
                    diePlayer.BeKillOtherTeam();
                }
                killcontinuenum = killPlayer.m_ContinuousKillNum;
            }

            if (killPlayer != null)
            {
                killnum = killPlayer.m_allKillNum;
            }

            // Gold updates are sent for both ids, including the killer id even when no player was
            // found for it.
            M4v4ServerMsgPlayerCurGoldUpdate.getMe().SendCurGoldUpdate(playerid);
            M4v4ServerMsgPlayerCurGoldUpdate.getMe().SendCurGoldUpdate(killthisplayerid);
            M4v4ServerMsgPlayerDeadUpdate.getMe().SendDeadUpdate(SingletonCurScene<M4v4Mgr>.getMe().m_RedTeamScore,
            SingletonCurScene<M4v4Mgr>.getMe().m_BlueTeamScore, killthisplayerid, killnum, killcontinuenum, e_WeaponType, playerid, deathnum);
        }
    }
}
