/*
 * Runs the end of a round. On the hosting side, gameOver() flags the fight scene as over, clears
 * each room player's change-ready flag, awards gold and experience, and broadcasts the crowned
 * player's id as the winner. Each receiver disables players, sets the game-over flag and resets
 * the timer; clients also show the winner and may leave the room. The host's Update then waits 3
 * unscaled seconds after the flag is set before telling all clients to change map.
 */
using UnityEngine;
using Lidgren.Network;

class pClientMsgGameOver : basePClientMsg
{
    static pClientMsgGameOver Instance = null;
    /// <summary>
    /// Seconds of unscaled time since the round was flagged over; handle() resets it to zero.
    /// </summary>
    public float m_TimerCount = 0;
    public pClientMsgGameOver()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_server_gameover;
    }
    
    public static pClientMsgGameOver getMe()
    {
        if (Instance == null)
        {
            Instance = new pClientMsgGameOver();
        }

        return Instance;
    }

    public override void Update()
    {
        if (!isServer())
           return;
        if (Singleton<ScenesMgr>.getMe().getCurScene() == null)
            return;
        if (!(Singleton<ScenesMgr>.getMe().getCurScene() is fightScene))
            return;
        fightScene fs = (fightScene)Singleton<ScenesMgr>.getMe().getCurScene();
        if (!fs.m_gameOver)
            return;

        // Unscaled time keeps the countdown independent of Time.timeScale.
        m_TimerCount += Time.unscaledDeltaTime;

        if (Singleton<pClientRoomMgr>.getMe().m_roomplayerMap.Count == 0)
        {
            //断线造成房间无人
            fs.m_gameOver = false;
            return;
        }
        // Example: at 60 fps about 180 frames pass before the next map name is broadcast, and then
        // the counter restarts from zero.
        if(m_TimerCount >= 3.0f)
        {
            string nextMap = Singleton<MapManager>.Instance.GetNextMapName();

            logMgr.log(" pClientMsgGameOver : SendChangeMapMsgToAllClient");

            pClientMsgChangeMap.getMe().SendChangeMapMsgToAllClient(nextMap);
            m_TimerCount = 0;
        }
    }

    public override void handle(NetIncomingMessage msg)
    {
        // Disabling players and refreshing prop counts happen before the scene check, so they run
        // even outside a fight scene.
        Singleton<NetWorkplayerManager>.getMe().DisableAllPlayer();
        int winnerId = msg.ReadInt32();

        player pl = Singleton<pClientRoomMgr>.getMe().getPlayer(winnerId);
        string winnername;
        if (pl)
        {
            winnername = pl.m_name;
        }
        else
        {
            // Fallback name used when the winner id matches no room player, such as the initial -1
            // crown id.
            winnername = "不知名玩家";
        }
		PropsManager.getMe().UpdateCount();
		if (!(Singleton<ScenesMgr>.getMe().getCurScene() is fightScene))
            return;
        fightScene fs = (fightScene)Singleton<ScenesMgr>.getMe().getCurScene();
        fs.m_gameOver = true;
        m_TimerCount = 0;
        if(!CommonConstants.isServer)
        {
            ui_shengli.getMe().setString(winnername);

            // When CanUseTili(1) returns false, the client sets m_uistop, asks to leave the room,
            // and shuts the room manager down from a 0.5f TimerMgr timer.
            if(!Account.getMe().CanUseTili(1))
            {
                pClientMgr.getMe().m_uistop = true;
                pClientMsgPlayerExitPServer.getMe().SendExitRoomToServer();
                Singleton<TimerMgr>.getMe().CreateTimer(() => {
                    Singleton<pClientRoomMgr>.getMe().shutdown();
                }, 0.5f, 1);
            }

        }
     }

    public void gameOver()
    {
        if (!PSERVER.pServerRoomMgr.getMe().isServer())
            return;

        if (!(Singleton<ScenesMgr>.getMe().getCurScene() is fightScene))
            return;
        fightScene fs = (fightScene)Singleton<ScenesMgr>.getMe().getCurScene();
        fs.m_gameOver = true;

        // Resets each player's m_ischangeok and the pServerMsgChangeMapOver counters before the
        // next map change.
        for (int i = 0; i < PSERVER.pServerRoomMgr.getMe().m_roomplayerMap.Count; i++)
        {
            PSERVER.pServerRoomMgr.getMe().m_roomplayerMap.getDataByIndex(i).m_ischangeok = false;
        }
        PSERVER.pServerMsgChangeMapOver.getMe().m_waitingtime = 0;
        PSERVER.pServerMsgChangeMapOver.getMe().m_chanagescene = 0;

        CalculateGoldExp();

        NetOutgoingMessage msg = createOutMessage();

        msg.Write((short)m_e_type);
        // The winner id is the current crown holder stored by pClientMsgHuangguan; it is not
        // recomputed here.
        msg.Write(pClientMsgHuangguan.getMe().m_huangguan_playid);

        clientMsgMgr.getMe().Writtenpackage(msg);
    }

    /// <summary>
    /// Rewards are given only in rooms with more than one player: dead players get addGoldExp with
    /// false, living ones with true, and a lone player gets nothing.
    /// </summary>
    private void CalculateGoldExp()
    {
        for (int i = 0; i < Singleton<pClientRoomMgr>.getMe().m_roomplayerMap.Count; ++i)
        {
            player pl = Singleton<pClientRoomMgr>.getMe().m_roomplayerMap.getDataByIndex(i);
            PlayerSettleInfo settleInfo = new PlayerSettleInfo();
            settleInfo.playid = pl.m_playid;
            if (pl.isDead() && Singleton<pClientRoomMgr>.getMe().m_roomplayerMap.Count > 1)
            {
                PSERVER.LevelControl.getMe().addGoldExp(pl, false);
            }
            else if (!pl.isDead() && Singleton<pClientRoomMgr>.getMe().m_roomplayerMap.Count > 1)
            {
                PSERVER.LevelControl.getMe().addGoldExp(pl, true);
            }
        }
    }

    /// <summary>
    /// Returns false whenever the current scene is not a fightScene.
    /// </summary>
    public bool IsGameOver()
    {
        if (Singleton<ScenesMgr>.getMe().getCurScene() is fightScene)
        {
            fightScene fs = (fightScene)Singleton<ScenesMgr>.getMe().getCurScene();
            return fs.m_gameOver;
        }
        return false;
    }
}
