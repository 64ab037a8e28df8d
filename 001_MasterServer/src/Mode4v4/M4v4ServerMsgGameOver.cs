/*
 * Runs the end-of-match computation and broadcasts the results. GameOverCompute sets the MVP and
 * SVP flags first. Only in an eight-player game does it then adjust ladder scores and draw weapon
 * rewards. Finally it broadcasts the results table and schedules the server manager shutdown.
 * WeaponLottery reads the flags set by CalculateMvpAndSvp, and SendGameOverInfo writes the updated
 * ladder and reward fields, so the call order matters.
 */
using Lidgren.Network;
namespace Mode4v4
{
    class M4v4ServerMsgGameOver : base4v4ServerMsg
    {
        static M4v4ServerMsgGameOver g_msglogin;
        static TimerHandler gw;
        public M4v4ServerMsgGameOver()
        {
            m_e_type = MSCommon.Mode4v4ServerMessageType.GameOver;
        }

        public static M4v4ServerMsgGameOver getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new M4v4ServerMsgGameOver();
            }
            return g_msglogin;
        }
        //=========================================== 收发处理 ==============================================//
        public override void shutdown()
        {
            g_msglogin = null;
        }
        public void GameOverCompute()
        {
            CalculateMvpAndSvp();
            // Inside this branch m_CurGamePlayerNum is 8, so CalculateLadderScore divides each
            // team total by 4.
            if (SingletonCurScene<M4v4Mgr>.getMe().m_CurGamePlayerNum == 8)
            {
                CalculateLadderScore();
                WeaponLottery();
            }
            SendGameOverInfo();
            // CleanPlayer only schedules the shutdown, so the results message has already been
            // queued by the time the manager is torn down.
            CleanPlayer();
        }
        /// <summary>
        /// Adjusts each player's ladder score by their kill/death margin and by how their score
        /// compares to their team average. The result is scaled by 1.1 for the winning team and 0.9
        /// for the losing team, and a draw gives both teams 0.9.
        /// </summary>
        void CalculateLadderScore()
        {
            float redteamAverageScore = 0;
            float blueTeamAverageScore = 0;
            int redTeamScore = 0;
            int blueTeamScore = 0;
            float redCoeff = 0;
            float blueCoeff = 0;
            if (SingletonCurScene<M4v4Mgr>.getMe().m_RedTeamScore > SingletonCurScene<M4v4Mgr>.getMe().m_BlueTeamScore)
            {
                redCoeff = 1.1f;
                blueCoeff = 0.9f;
            }
            else if (SingletonCurScene<M4v4Mgr>.getMe().m_RedTeamScore < SingletonCurScene<M4v4Mgr>.getMe().m_BlueTeamScore)
            {
                redCoeff = 0.9f;
                blueCoeff = 1.1f;
            }
            else if (SingletonCurScene<M4v4Mgr>.getMe().m_RedTeamScore == SingletonCurScene<M4v4Mgr>.getMe().m_BlueTeamScore)
            {
                redCoeff = 0.9f;
                blueCoeff = 0.9f;
            }
            for (int i = 0; i < M4v4ServerRoomMgr.getMe().m_roomplayerMap.Count; i++)
            {
                M4v4ServerRoomPlayer player = M4v4ServerRoomMgr.getMe().m_roomplayerMap.getDataByIndex(i);
                if (player.m_team == ETeam.红队)
                {
                    redTeamScore += player.m_LadderScore;
                }
                else
                {
                    blueTeamScore += player.m_LadderScore;
                }
            }
            // Both operands are integers, so the average is truncated before it is stored as a
            // float. For example, a red total of 4002 over 4 players gives 1000, not 1000.5.
            redteamAverageScore = redTeamScore / (SingletonCurScene<M4v4Mgr>.getMe().m_CurGamePlayerNum / 2);
            blueTeamAverageScore = blueTeamScore / (SingletonCurScene<M4v4Mgr>.getMe().m_CurGamePlayerNum / 2);
            for (int i = 0; i < M4v4ServerRoomMgr.getMe().m_roomplayerMap.Count; i++)
            {
                M4v4ServerRoomPlayer player = M4v4ServerRoomMgr.getMe().m_roomplayerMap.getDataByIndex(i);
                float average = 0f;
                float Coeff = 0f;
                if (player.m_team == ETeam.红队)
                {
                    average = player.m_LadderScore / redteamAverageScore;
                    Coeff = redCoeff;
                }
                else
                {
                    average = player.m_LadderScore / blueTeamAverageScore;
                    Coeff = blueCoeff;
                }
                // Worked example: a ladder score of 1200 against a team average of 1000 gives a
                // ratio of 1.2. With 6 kills and 2 deaths on the winning side, (4 * 1.2 * 3 -
                // (1.44 - 1) * 4) * 1.1 = 13.904. The squared-ratio term lowers the gain for
                // players above their team average and raises it for those below.
                float CoeffScore = ((player.m_allKillNum - player.m_deathnum) * average * 3 - (average * average - 1) * 4) * Coeff;

                // The sum is truncated toward zero, so 1200 + 13.904 becomes 1213. That new total,
                // not the delta, is passed to ChangeLadderScore.
                int score = (int)(player.m_LadderScore + CoeffScore);
                player.ChangeLadderScore(score);
            }
        }
        /// <summary>
        /// Picks the highest-rated red player and the highest-rated blue player, then flags each as
        /// MVP or SVP depending on which team scored more.
        /// </summary>
        void CalculateMvpAndSvp()
        {
            int mvpPlayer = 0;
            int svpPlayer = 0;
            float silvarVp = 0;
            float goldVp = 0;
            for (int i = 0; i < M4v4ServerRoomMgr.getMe().m_roomplayerMap.Count; i++)
            {
                M4v4ServerRoomPlayer player = M4v4ServerRoomMgr.getMe().m_roomplayerMap.getDataByIndex(i);
                // The arithmetic is integer: 100 gold, 5 kills and 2 deaths give 300 * 6 / 3 =
                // 600. The +1 terms keep a player with no deaths from dividing by zero.
                int vp = (player.m_GetGoldnum + 200) * (player.m_allKillNum + 1) / (player.m_deathnum + 1);
                if (player.m_team == ETeam.红队)
                {
                    // Because the comparison is strict, a later player with an equal vp does not
                    // replace the earlier pick.
                    if (vp > goldVp)
                    {
                        goldVp = vp;
                        mvpPlayer = player.m_playid;
                    }
                }
                else if (player.m_team == ETeam.蓝队)
                {
                    if (vp > silvarVp)
                    {
                        silvarVp = vp;
                        svpPlayer = player.m_playid;
                    }
                }
            }
            // If no player on a team rated above 0, that team's id stays 0. When either lookup
            // returns null, the method returns before any flag is set.
            M4v4ServerRoomPlayer m_mvpPlayer = M4v4ServerRoomMgr.getMe().getPlayer(mvpPlayer);
            M4v4ServerRoomPlayer m_svpPlayer = M4v4ServerRoomMgr.getMe().getPlayer(svpPlayer);
            if (m_mvpPlayer == null) return;
            if (m_svpPlayer == null) return;
            // The winning team's pick gets m_isMvp and the other team's pick gets m_isSvp. On a
            // draw, both picks get only m_isSvp.
            if (SingletonCurScene<M4v4Mgr>.getMe().m_RedTeamScore > SingletonCurScene<M4v4Mgr>.getMe().m_BlueTeamScore)
            {
                m_mvpPlayer.m_isMvp = true;
                m_svpPlayer.m_isSvp = true;

            }
            else if (SingletonCurScene<M4v4Mgr>.getMe().m_RedTeamScore < SingletonCurScene<M4v4Mgr>.getMe().m_BlueTeamScore)
            {
                m_mvpPlayer.m_isSvp = true;
                m_svpPlayer.m_isMvp = true;
            }
            else if (SingletonCurScene<M4v4Mgr>.getMe().m_RedTeamScore == SingletonCurScene<M4v4Mgr>.getMe().m_BlueTeamScore)
            {
                m_mvpPlayer.m_isSvp = true;
                m_svpPlayer.m_isSvp = true;
            }
        }
        /// <summary>
        /// Draws a weapon reward per player. On the winning team, the MVP gets a luxury draw and
        /// every other player a normal draw. On the other team, only the SVP gets a normal draw. On
        /// a draw neither team wins, so each team's SVP gets a normal draw and nobody else does.
        /// </summary>
        void WeaponLottery()
        {
            bool RedWin = false;
            bool BlueWin = false;
            if (SingletonCurScene<M4v4Mgr>.getMe().m_RedTeamScore > SingletonCurScene<M4v4Mgr>.getMe().m_BlueTeamScore)
            {
                RedWin = true;
            }
            else if (SingletonCurScene<M4v4Mgr>.getMe().m_RedTeamScore < SingletonCurScene<M4v4Mgr>.getMe().m_BlueTeamScore)
            {
                BlueWin = true;
            }
            for (int i = 0; i < M4v4ServerRoomMgr.getMe().m_roomplayerMap.Count; i++)
            {
                M4v4ServerRoomPlayer player = M4v4ServerRoomMgr.getMe().m_roomplayerMap.getDataByIndex(i);
                if (player.m_team == ETeam.红队 && RedWin && player.m_isMvp)
                {
                    E_WeaponType weaponAward = ItemResDataMgr.getMe().RandomWeaponAwardWiLuxury();
                    player.SetWeaponJIangli(weaponAward);
                }
                else if (player.m_team == ETeam.红队 && RedWin && player.m_isMvp == false)
                {
                    E_WeaponType weaponAward = ItemResDataMgr.getMe().RandomWeaponAwardWiNormal();
                    player.SetWeaponJIangli(weaponAward);
                }
                else if (player.m_team == ETeam.红队 && RedWin == false && player.m_isSvp)
                {
                    E_WeaponType weaponAward = ItemResDataMgr.getMe().RandomWeaponAwardWiNormal();
                    player.SetWeaponJIangli(weaponAward);
                }

                else if (player.m_team == ETeam.蓝队 && BlueWin && player.m_isMvp)
                {
                    E_WeaponType weaponAward = ItemResDataMgr.getMe().RandomWeaponAwardWiLuxury();
                    player.SetWeaponJIangli(weaponAward);
                }
                else if (player.m_team == ETeam.蓝队 && BlueWin && player.m_isMvp == false)
                {
                    E_WeaponType weaponAward = ItemResDataMgr.getMe().RandomWeaponAwardWiNormal();
                    player.SetWeaponJIangli(weaponAward);
                }
                else if (player.m_team == ETeam.蓝队 && BlueWin == false && player.m_isSvp)
                {
                    E_WeaponType weaponAward = ItemResDataMgr.getMe().RandomWeaponAwardWiNormal();
                    player.SetWeaponJIangli(weaponAward);
                }
                // SendGold runs for every player, whether or not a reward was drawn.
                player.SendGold();
            }
        }
        /// <summary>
        /// Layout: the short type header, the red and blue team scores, a player-count byte, then
        /// one entry per player in the field order below, starting with the team byte.
        /// </summary>
        void SendGameOverInfo()
        {
            NetOutgoingMessage msg = createOutMessage();
            msg.Write((short)(int)m_e_type);
            msg.Write(SingletonCurScene<M4v4Mgr>.getMe().m_RedTeamScore);
            msg.Write(SingletonCurScene<M4v4Mgr>.getMe().m_BlueTeamScore);
            msg.Write((byte)M4v4ServerRoomMgr.getMe().getPlayerNum());
            for (int i = 0; i < M4v4ServerRoomMgr.getMe().m_roomplayerMap.Count; i++)
            {
                M4v4ServerRoomPlayer player = M4v4ServerRoomMgr.getMe().m_roomplayerMap.getDataByIndex(i);
                msg.Write((byte)player.m_team);

                msg.Write(player.m_playid);
                msg.Write(player.m_playname);
                msg.Write(player.m_level);
                msg.Write(player.m_touxiang);
                msg.Write(player.m_GetGoldnum);
                msg.Write(player.m_allKillNum);
                msg.Write(player.m_deathnum);
                msg.Write((int)player.m_WeaponMain);
                msg.Write((int)player.m_WeaponFu);
                msg.Write((int)player.m_WeaponJIangli);
                msg.Write(player.m_isMvp);
                msg.Write(player.m_isSvp);
                msg.Write(player.m_LadderScore);
                msg.Write(player.m_LadderScoreChange);
            }
            sendMsgToAll(msg, false);
        }
        /// <summary>
        /// The M4v4ServerMgr shutdown is deferred through a TimerMgr timer created with 0.05f and
        /// 1, rather than run inline.
        /// </summary>
        void CleanPlayer()
        {
            Singleton<TimerMgr>.getMe().CreateTimer(new TimerHandler(() =>
            {
                Singleton<M4v4ServerMgr>.getMe().shutdown();
            }), 0.05f, 1);
        }
    }
}
