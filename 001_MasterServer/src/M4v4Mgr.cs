/*
 * Runs the match on both server and client, branching on CommonConstants.isServer. On a client,
 * Start opens the room UI and sends scene init. Once the room holds waitingplaycount players,
 * daojishi ticks a countdown once a second, and at zero the client whose id matches the room's
 * fangzhu presses start each second until the game starts. On the server, ServerStartGame clears
 * weapons and creates players, and TimeCount broadcasts elapsed whole seconds and calls
 * SetGameOver when m_GameTime is reached. Clients receive the time through SetClientTime and show
 * what remains.
 */
using UnityEngine;
using System;
using Mode4v4;


public class M4v4Mgr : SingletonCurScene<M4v4Mgr>
{
    /// <summary>
    /// Match length in seconds, compared against the sum of Time.deltaTime.
    /// </summary>
    public int m_GameTime = 600;
    public Transform m_RedBirthPoint;
    public Transform m_BlueBirthPoint;
    [HideInInspector]
    public int m_RedTeamScore;
    [HideInInspector]
    public int m_BlueTeamScore;
    [HideInInspector]
    public int m_CurGamePlayerNum;

    private bool m_gamestart = false;
    /// <summary>
    /// Elapsed server time. The int beside it holds the last whole second sent (server) or received
    /// (client).
    /// </summary>
    private float m_GameTimecount = 0f;
    private int m_ClientGameTimecount = 0;
    private int m_curgold = 0;
    private ETeam m_team;

    /// <summary>
    /// Accumulates frame time so the start request repeats at most once per second.
    /// </summary>
    private float m_autoStartsendtime;
    /// <summary>
    /// Countdown steps left. Each step shows the decremented value, so the tips read 9 down to 0.
    /// </summary>
    private int m_daojishi_count = 10;

    /// <summary>
    /// Player count required both to run the countdown and to send start.
    /// </summary>
    private int waitingplaycount = 8;
    private float m_daojishi_time = 0;

    private void Start()
    {
        // Runs on both sides, before the server returns.
        RandomFIghtMgr.getMe().Start();

        if (CommonConstants.isServer) return;

        ui_4v4fightRoom.ShowOrHide(true);
        ui_4v4Pipei.ShowOrHide(true);

        Singleton<UIManager>.Instance.HideUITrue(ui_4v4Pipei._ReloadingRoomUIContext, false);

        M4v4ClientMsgInitScene.getMe().send();
    }

    private void Update()
    {
        // TimeCount returns at once on clients and autoStart on the server, so each side does one
        // job per frame.
        TimeCount();

        autoStart();
    }
    void autoStart()
    {
        if (CommonConstants.isServer)
            return;

        daojishi();
        if (m_daojishi_count > 0)
            return;

        if (GetGameStart()) return;

        if (p4v4ClientRoomMgr.getMe().m_roomplayerMap.Count < waitingplaycount) return;

        // Only the client whose play id string equals the room's fangzhu sends the start request.
        bool isserver = ((Account.getMe().getPlayIdStr() == ui_4v4pipeiMgr.m_roominfo.fangzhu));
        if (!isserver)
            return;

        m_autoStartsendtime += Time.deltaTime;
        // Retries each second until ClientStartGame sets m_gamestart.
        if (m_autoStartsendtime > 1)
        {
            m_autoStartsendtime = 0;
            ui_4v4Pipei.getMe().onStartGameClick();
        }
    }

    void daojishi()
    {
        if (m_daojishi_count <= 0)
            return;

        // The countdown pauses, without resetting, while fewer than waitingplaycount players are
        // in the room.
        if (p4v4ClientRoomMgr.getMe().m_roomplayerMap.Count < waitingplaycount) return;

        m_daojishi_time += Time.deltaTime;
        if (m_daojishi_time > 1)
        {
            m_daojishi_time = 0;
            m_daojishi_count--;
            ui_tip_daojishi.create("" + m_daojishi_count);
        }
    }

    public bool GetGameStart()
    {
        return m_gamestart;
    }

    /// <summary>
    /// Any team other than the two with spawn points gets Vector3.zero.
    /// </summary>
    public Vector3 GetBirthPos(ETeam eTeam)
    {
        if (eTeam == ETeam.红队)
            return m_RedBirthPoint.position;
        else if (eTeam == ETeam.蓝队)
            return m_BlueBirthPoint.position;
        return Vector3.zero;
    }

    public void ClientStartGame()
    {
        m_gamestart = true;
        ui_4v4fightRoom.getMe().updateUi();

        RandomFIghtMgr.getMe().m_isCan = false;
    }

    public void SetClientTime(int time)
    {
        m_ClientGameTimecount = time;
        // Remaining time: with 600 and 125 received, the UI shows 475. The update is skipped if
        // the room UI doesn't exist.
        int Norechu_Time = m_GameTime - m_ClientGameTimecount;
        if (ui_4v4fightRoom.getMe())
        {
            ui_4v4fightRoom.getMe().SetTime(Norechu_Time);
        }
    }

    public int GetGold()
    {
        return m_curgold;
    }

    public void SetGold(int gold)
    {

        m_curgold = gold;
        ui_4v4fightRoom.getMe().SetGoldUI(m_curgold);
    }

    public ETeam GetTeam()
    {
        return m_team;
    }

    public void SetTeam(ETeam eTeam)
    {
        m_team = eTeam;
    }

    public void ServerStartGame()
    {
        m_gamestart = true;
        // Player count is taken once, at start.
        m_CurGamePlayerNum = Mode4v4.M4v4ServerRoomMgr.getMe().getPlayerNum();
        RandomFIghtMgr.getMe().m_isCan = false;

        // Weapons are cleared before players are created.
        Singleton<WeaponMgr_4v4>.getMe().deleteAllWeapon();

        M4v4ServerMsgCreatePlayer.getMe().SendCreatePlayerMsgToAllClient(1);
    }

    /// <summary>
    /// Other team values are ignored.
    /// </summary>
    public void AddScore(ETeam eTeam)
    {
        if (eTeam == ETeam.红队)
        {
            m_RedTeamScore++;
            logMgr.log("红队得一分");
        }
        else if (eTeam == ETeam.蓝队)
        {
            m_BlueTeamScore++;
            logMgr.log("蓝队得一分");
        }
    }

    public void TimeCount()
    {
        if (!CommonConstants.isServer)
            return;

        if (!m_gamestart)
            return;
        m_GameTimecount += Time.deltaTime;

        // Sends at most once per whole second. At 3.4 elapsed with 3 already sent, nothing
        // happens; at 4.02 the counter becomes 4 and is broadcast.
        if (m_GameTimecount - m_ClientGameTimecount < 1f)
        {
            return;
        }
        m_ClientGameTimecount = (int)m_GameTimecount;

        M4v4ServerMsgGameTimeCount.getMe().SendTimeCount(m_ClientGameTimecount);

        // The final whole second is sent before the game ends at elapsed ≥ m_GameTime.
        if (m_GameTimecount < m_GameTime)
            return;

        SetGameOver();
    }

    public void SetGameOver()
    {
        // Clearing m_gamestart first means repeat calls do nothing and TimeCount stops counting.
        if (m_gamestart == false)
            return;

        m_gamestart = false;

        // If the scene manager is missing, the flag is still cleared but no result is computed.
        if (SingletonCurScene<M4v4Mgr>.getMe() == null)
            return;
        M4v4ServerMsgGameOver.getMe().GameOverCompute();
    }

}
