using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.Threading;
using Lidgren.Network;
using MasterServer;
using Mode4v4;
using MSCommon;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The 4v4 mode: the 4v4 server (M4v4ServerMgr's receive loop and send loop over a NetServer on 127.0.0.1) and game
// clients (p4v4ClientMgr over NetClients) in one process. The programs share the game's statics here, so each frame
// runs as the client (isServer false: p4v4ClientMgr.Update) and then as the server (isServer true: what
// M4v4ServerMgr.Update and the server's p4v4ClientMgr.Update do); two clients take turns on p4v4ClientMgr.
public class FourVFourTests : EngineTest
{
    const int A = 1001, B = 1002;
    readonly bool m_wasServer = CommonConstants.isServer;
    readonly int m_oldPlayId = Account.getMe().getPlayId();
    readonly string m_oldSkin = DataMgr.getMe().m_Data.m_CharacterPfbPath;
    readonly NetServer m_server;
    readonly Dictionary<int, Client> m_clients = new Dictionary<int, Client>();
    readonly List<NetPeer> m_peers = new List<NetPeer>();

    class Client
    {
        public int id;
        public NetClient net;
        public NetConnection conn;
        public bool login;
    }
    Client m_cur;
    readonly List<string> m_got = new List<string>();

    // Wraps a client handler to note what the client that p4v4ClientMgr runs receives over its connection
    // (the server's own loopback runs with isServer set and is not noted).
    class Recorder : base4v4ClientMsg
    {
        readonly base4v4ClientMsg m_inner;
        readonly List<string> m_log;
        public Recorder(base4v4ClientMsg inner, List<string> log) { m_inner = inner; m_log = log; m_e_type = inner.m_e_type; }
        public override void handle(NetIncomingMessage msg)
        {
            if (!CommonConstants.isServer) m_log.Add(Account.getMe().getPlayId() + ":" + m_e_type);
            m_inner.handle(msg);
        }
        public override void Update() => m_inner.Update();
        public override void shutdown() => m_inner.shutdown();
    }

    void Record(params base4v4ClientMsg[] handlers)
    {
        foreach (base4v4ClientMsg h in handlers) p4v4ClientMsgMgr.getMe().addMsgHandle(new Recorder(h, m_got));
    }

    bool Got(int id, Mode4v4ServerMessageType type) => m_got.Contains(id + ":" + type);

    public FourVFourTests()
    {
        CommonConstants.isServer = false;
        ui_4v4pipeiMgr.m_roominfo = null;
        // the data managers load once per process; each new game manager (one per scene here) loads them again
        foreach (var t in new[] { typeof(skinMgr), typeof(IconDataMgr) })
            t.GetField(t == typeof(skinMgr) ? "g_skinMgr" : "g_IconDataMgr", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        // a logged-in account's skin (the default one)
        DataMgr.getMe().m_Data.m_CharacterPfbPath = "Prefabs/Character/DaLuanDouMode/Character0/Characterdefult1";
        var config = new NetPeerConfiguration("chat") { LocalAddress = IPAddress.Loopback, Port = 0 };
        config.EnableMessageType(NetIncomingMessageType.UnconnectedData);
        m_server = new NetServer(config);
        m_server.Start();
        m_peers.Add(m_server);
        M4v4ServerMgr mgr = Singleton<M4v4ServerMgr>.getMe();
        UnityEngine.Object.DontDestroyOnLoad(mgr.gameObject);
        mgr.m_p2pNet_M4v4 = m_server;
        SceneManager.sceneLoaded += Build4v4Scene;
    }

    public override void Dispose()
    {
        foreach (Client c in m_clients.Values) if (c.net != null) m_peers.Add(c.net);
        foreach (NetPeer p in m_peers) p.Shutdown("bye");
        Singleton<M4v4ServerMgr>.getMe().m_p2pNet_M4v4 = null;
        if (p4v4ClientMgr.getMe() != null) { p4v4ClientMgr.getMe().m_p2pNetClient = null; p4v4ClientMgr.getMe().m_connectPServer = null; }
        M4v4ServerMsgMgr.getMe().shutdown();
        M4v4ServerRoomMgr.reset();
        p4v4ClientMsgMgr.getMe().shutdown();
        p4v4ClientRoomMgr.getMe().m_roomplayerMap.Clear();
        p2pPing.getMe().reset();
        ui_4v4pipeiMgr.m_roominfo = null;
        CommonConstants.isServer = m_wasServer;
        Account.getMe().setPlayId(m_oldPlayId);
        DataMgr.getMe().m_Data.m_CharacterPfbPath = m_oldSkin;
        base.Dispose();
    }

    // The 4v4 scene's objects the code looks up there (the host's scene table gives them in a run).
    static void Build4v4Scene(Scene scene, LoadSceneMode mode)
    {
        if (scene.name != "4v4") return;
        var go = new GameObject("M4v4Mgr");
        go.SetActive(false);
        M4v4Mgr mgr = go.AddComponent<M4v4Mgr>();
        mgr.m_RedBirthPoint = new GameObject("RedBirthPoint").transform;
        mgr.m_BlueBirthPoint = new GameObject("BlueBirthPoint").transform;
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        go.SetActive(true);
    }

    // One frame of each program: the client on p4v4ClientMgr, then the 4v4 server.
    void Step(float dt = 0.02f)
    {
        CommonConstants.isServer = false;
        p2pPing.getMe().loop();
        EngineLoop.Tick(dt);
        CommonConstants.isServer = true;
        M4v4ServerMgr.Net_Func();
        p4v4ClientMsgMgr.getMe().loop_SendMsg();
        M4v4Mgr arena = SingletonCurScene<M4v4Mgr>.getMe();
        if (arena != null) arena.TimeCount();
        M4v4ServerMsgMgr.getMe().loop();
        CommonConstants.isServer = false;
    }

    bool Until(Func<bool> done, float dt = 0.02f)
    {
        var sw = Stopwatch.StartNew();
        while (!done() && sw.ElapsedMilliseconds < 5000)
        {
            Step(dt);
            Thread.Sleep(2);
        }
        return done();
    }

    // Makes c the client that p4v4ClientMgr runs.
    void Use(int id)
    {
        p4v4ClientMgr mgr = p4v4ClientMgr.getMe();
        if (m_cur != null)
        {
            m_cur.net = mgr.m_p2pNetClient;
            m_cur.conn = mgr.m_connectPServer;
            m_cur.login = M4v4ClientMsgLogin.getMe().m_islogin;
        }
        if (!m_clients.TryGetValue(id, out m_cur)) m_clients[id] = m_cur = new Client { id = id };
        mgr.m_p2pNetClient = m_cur.net;
        mgr.m_connectPServer = m_cur.conn;
        mgr.m_iszhongzuan = false;
        M4v4ClientMsgLogin.getMe().m_islogin = m_cur.login;
        M4v4ClientMsgLogin.getMe().m_islogining = m_cur.login;
        Account.getMe().setPlayId(id);
    }

    static string RoomJson(params int[] seats)
    {
        var play = new List<string>();
        for (int i = 0; i < seats.Length; i++)
            play.Add("{\"playid\":\"" + seats[i] + "\",\"pos\":" + (i == 0 ? 0 : 4) + ",\"zhunbei\":false,\"name\":\"p" + seats[i] + "\",\"level\":1,\"touxiang\":\"infoicon/0\"}");
        return "{\"id\":\"5\",\"name\":\"room\",\"mima\":\"\",\"fangzhu\":\"" + seats[0] + "\",\"play\":[" + string.Join(",", play) + "],\"ip\":\"127.0.0.1\",\"port\":PORT}";
    }

    string Reply(e_basePlayerMsg type, string data) =>
        "{\"type\":" + (int)type + ",\"data\":" + data.Replace("PORT", m_server.Port.ToString()) + "}";

    // The login server's reply that puts id in the room: the client connects to the 4v4 server and logs in.
    void Enter(int id, e_basePlayerMsg reply, params int[] seats)
    {
        Use(id);
        playermsgMgr.getMe().handle(Reply(reply, RoomJson(seats)));
        Assert.True(Until(() => M4v4ServerRoomMgr.getMe().getPlayer(id) != null && M4v4ClientMsgLogin.getMe().m_islogin));
    }

    // L3, C1, S6, C2: the create-room reply leads to the 4v4 server; the client is admitted and enters the arena.
    [Fact]
    public void CreatedRoomConnectsAndLogsIn()
    {
        Enter(A, e_basePlayerMsg.e_4v4createroom, A);
        M4v4ServerRoomPlayer p = M4v4ServerRoomMgr.getMe().getPlayer(A);
        Assert.True(p.m_islogin);
        Assert.Equal(A, p.m_netConnect_pClient.playid);
        Assert.True(Until(() => SceneManager.GetActiveScene().name == "4v4" && ui_4v4fightRoom.getMe() != null));
        Assert.Equal(GameMode.M4v4, xj_GameManager.getMe().GetMode());
    }

    // Two players in one room: A created it (seat 0, blue), B entered from the list (seat 4, red).
    void TwoInTheRoom()
    {
        Enter(A, e_basePlayerMsg.e_4v4createroom, A);
        Enter(B, e_basePlayerMsg.e_4v4enterroom, A, B);
    }

    // A plays as the owner: the start button goes to the login server, whose reply starts the 4v4 match.
    void OwnerStarts()
    {
        Use(A);
        Assert.True(Until(() => ui_4v4Pipei.getMe() != null));
        ui_4v4Pipei.getMe().onStartGameClick();
        playermsgMgr.getMe().handle("{\"type\":" + (int)e_basePlayerMsg.e_4v4startgame + ",\"data\":\"ok\"}");
        Assert.True(Until(() => SingletonCurScene<M4v4Mgr>.getMe() != null && SingletonCurScene<M4v4Mgr>.getMe().GetGameStart()));
    }

    // L5, S21, C2: a second player enters from the list; each client gets the fighters from the 4v4 server.
    [Fact]
    public void SecondPlayerFromTheListGetsTheFighters()
    {
        Enter(A, e_basePlayerMsg.e_4v4createroom, A);
        Record(M4v4ClientMsgCreatePlayer.getMe());
        Enter(B, e_basePlayerMsg.e_4v4enterroom, A, B);
        Assert.True(Until(() => Got(B, Mode4v4ServerMessageType.client_logic_CreatePlayer)));
        Use(A);
        Assert.True(Until(() => Got(A, Mode4v4ServerMessageType.client_logic_CreatePlayer)));
        Assert.Equal(2, M4v4ServerRoomMgr.getMe().getPlayerNum());
    }

    // L10, L9, S9: the seats put A on blue and B on red on the 4v4 server; B's choice of main weapon reaches it.
    [Fact]
    public void SeatsGiveTeamsAndTheLoadoutReachesTheServer()
    {
        TwoInTheRoom();
        Assert.True(Until(() => M4v4ServerRoomMgr.getMe().getPlayer(B).m_team == ETeam.红队));
        Assert.Equal(ETeam.蓝队, M4v4ServerRoomMgr.getMe().getPlayer(A).m_team);
        ui_4v4Pipei.getMe().Setweapon(0, E_WeaponType.gun_laser, false);
        Assert.True(Until(() => M4v4ServerRoomMgr.getMe().getPlayer(B).m_WeaponMain == E_WeaponType.gun_laser));
    }

    // L7, S10: the owner's start reaches the 4v4 server, which starts the match and tells the other client.
    [Fact]
    public void OwnerStartsTheMatchForBoth()
    {
        TwoInTheRoom();
        Record(M4v4ClientMsgGameStart.getMe());
        OwnerStarts();
        Use(B);
        Assert.True(Until(() => Got(B, Mode4v4ServerMessageType.GameStart)));
    }

    // M10, S8: match chat goes through the 4v4 server to the other client.
    [Fact]
    public void MatchChatReachesTheOtherClient()
    {
        TwoInTheRoom();
        Record(M4v4ClientMsgChat.getMe());
        Resources.Load<GameObject>("Prefabs/ui/ui_tipChat").GetComponent<ui_tipChat>().limitcount = 12; // the prefab's setting
        Use(A);
        M4v4ClientMsgChat.getMe().SendStrToServer("hello");
        Use(B);
        Assert.True(Until(() => Got(B, Mode4v4ServerMessageType.client_logic_playTalk)));
    }

    // S11, M12, S14, E1, S17: the clock runs out; the client sees the time, then the settlement; the room closes.
    [Fact]
    public void ClockEndsTheMatchWithTheSettlement()
    {
        TwoInTheRoom();
        OwnerStarts();
        Record(M4v4ClientMsgGameTimeCount.getMe(), M4v4ClientMsgGameOver.getMe());
        SingletonCurScene<M4v4Mgr>.getMe().m_GameTime = 1;
        // the settlement shuts the client down inside its own receive loop, which then reads on: the engine logs that and goes on
        EngineLoop.ThrowOnException = false;
        Assert.True(Until(() => Got(A, Mode4v4ServerMessageType.GameOver)));
        Assert.True(Got(A, Mode4v4ServerMessageType.GameTimeCount));
        Assert.NotNull(ui_4v4settle.getMe());
        Assert.True(Until(() => M4v4ServerRoomMgr.getMe().getPlayerNum() == 0));
        // closing the room drops every player, B too (its client is not running here)
        Assert.True(Until(() => m_server.ConnectionsCount == 0));
    }

    // Runs as the 4v4 server for one call (its own scene's fighters and handlers).
    static void AsServer(Action a)
    {
        CommonConstants.isServer = true;
        try { a(); } finally { CommonConstants.isServer = false; }
    }

    // S12, M4: a hit on the server's copy of B costs HP; the other client is told B's new HP.
    [Fact]
    public void HitCostsHpAndTheClientsAreTold()
    {
        TwoInTheRoom();
        OwnerStarts();
        Use(B);
        Record(M4v4ClientMsgPlayerHP.getMe());
        Player_4v4 b = null;
        Assert.True(Until(() => (b = p4v4ClientRoomMgr.getMe().getPlayer(B)) != null));
        int hp = b.getHP();
        AsServer(() => b.m_healthHandle.PlayerSendTakeDamage(new DamageForce_4v4 { AttackObjType = E_AttackObjType.e_player, playerid = A, damage = 30, ForceDir = Vector3.right }));
        Assert.True(Until(() => Got(B, Mode4v4ServerMessageType.PlayerHP)));
        Assert.Equal(hp - 30, b.getHP());
    }

    // S13, M11: a kill moves the killer's team score and streak, tells both clients, and the victim comes back after 3 s.
    [Fact]
    public void KillMovesTheScoreAndTheVictimRespawns()
    {
        TwoInTheRoom();
        OwnerStarts();
        Use(B);
        Record(M4v4ClientMsgPlayerDeadUpdate.getMe(), M4v4ClientMsgResurgence.getMe());
        AsServer(() => M4v4ServerMsgPlayerDeath.getMe().SendDeath(B, E_AttackObjType.e_player, A, E_WeaponType.None));
        Assert.Equal(1, SingletonCurScene<M4v4Mgr>.getMe().m_BlueTeamScore);
        Assert.Equal(1, M4v4ServerRoomMgr.getMe().getPlayer(A).m_allKillNum);
        Assert.Equal(1, M4v4ServerRoomMgr.getMe().getPlayer(B).m_deathnum);
        Assert.True(Until(() => Got(B, Mode4v4ServerMessageType.PlayerDeadUpdate)));
        Assert.False(Got(B, Mode4v4ServerMessageType.PlayerResurgence));
        Assert.True(Until(() => Got(B, Mode4v4ServerMessageType.PlayerResurgence), 0.25f));
    }

    // Gold counts only in a full match of 8: kills earn the streak (capped at 5), deaths cost up to 3, a team kill costs 1.
    [Fact]
    public void GoldCountsOnlyWithEightPlayers()
    {
        var killer = new M4v4ServerRoomPlayer();
        var victim = new M4v4ServerRoomPlayer();
        var go = new GameObject("M4v4Mgr");
        M4v4Mgr arena = go.AddComponent<M4v4Mgr>();
        killer.KillOtherTeamPlayer();
        Assert.Equal(0, killer.m_GetGoldnum);
        arena.m_CurGamePlayerNum = 8;
        for (int i = 0; i < 6; i++) killer.KillOtherTeamPlayer();
        Assert.Equal(2 + 3 + 4 + 5 + 5 + 5, killer.m_GetGoldnum);
        for (int i = 0; i < 4; i++) victim.BeKillOtherTeam();
        Assert.Equal(-(1 + 2 + 3 + 3), victim.m_GetGoldnum);
        killer.KillSelfTeamPlayer();
        Assert.Equal(23, killer.m_GetGoldnum);
    }

    // S14: with 8 players the winning side's best is MVP, the losers' best SVP, and each ladder score moves by kills and side.
    [Fact]
    public void GameOverPicksMvpAndMovesTheLadder()
    {
        var go = new GameObject("M4v4Mgr");
        M4v4Mgr arena = go.AddComponent<M4v4Mgr>();
        arena.m_RedBirthPoint = arena.m_BlueBirthPoint = go.transform;
        CommonConstants.isServer = true;
        arena.ServerStartGame();
        var players = new List<M4v4ServerRoomPlayer>();
        for (int i = 0; i < 8; i++)
        {
            var p = new M4v4ServerRoomPlayer { m_playid = 2000 + i, m_team = i < 4 ? ETeam.红队 : ETeam.蓝队, m_LadderScore = 1000 };
            players.Add(p);
            M4v4ServerRoomMgr.getMe().m_roomplayerMap.Add(p.m_playid, p);
        }
        arena.m_CurGamePlayerNum = 8;
        players[1].m_allKillNum = 3;
        players[5].m_allKillNum = 2;
        arena.m_RedTeamScore = 10;
        arena.m_BlueTeamScore = 7;
        arena.SetGameOver();
        CommonConstants.isServer = false;
        Assert.True(players[1].m_isMvp);
        Assert.True(players[5].m_isSvp);
        Assert.False(players[0].m_isMvp || players[0].m_isSvp);
        Assert.Equal((int)(1000 + 3 * 3 * 1.1f) - 1000, players[1].m_LadderScoreChange);
        Assert.Equal((int)(1000 + 0 * 0.9f), players[4].m_LadderScore);
        Assert.Equal((int)(1000 + 2 * 3 * 0.9f), players[5].m_LadderScore);
    }

    // S15, E2, F04: B leaves the running match; red has nobody left, so the match ends and A sees the settlement.
    [Fact]
    public void LeavingMidMatchEndsItForTheOtherSide()
    {
        TwoInTheRoom();
        OwnerStarts();
        Use(B);
        M4v4ClientMsgPlayerExitPServer.getMe().SendExitRoomToServer();
        Assert.True(Until(() => M4v4ServerRoomMgr.getMe().getPlayer(B) == null));
        Use(A);
        Record(M4v4ClientMsgGameOver.getMe());
        EngineLoop.ThrowOnException = false; // as in the clock test: the settlement shuts the client down in its receive loop
        Assert.True(Until(() => Got(A, Mode4v4ServerMessageType.GameOver)));
    }

    // S16, E3: B leaves the waiting room; the 4v4 server frees the seat and the room stays for A.
    [Fact]
    public void LeavingTheWaitingRoomFreesTheSeat()
    {
        TwoInTheRoom();
        Assert.True(Until(() => ui_4v4Pipei.getMe() != null));
        ui_4v4Pipei.getMe().onExitroom();
        Assert.True(Until(() => M4v4ServerRoomMgr.getMe().getPlayer(B) == null));
        Assert.NotNull(M4v4ServerRoomMgr.getMe().getPlayer(A));
    }

    // S7, C3: a client that keeps its heartbeat stays; one that goes silent is dropped after 10 s.
    [Fact]
    public void SilentClientIsDropped()
    {
        TwoInTheRoom();
        Use(A);
        Assert.True(Until(() => M4v4ServerRoomMgr.getMe().getPlayer(B) == null, 0.5f));
        Assert.NotNull(M4v4ServerRoomMgr.getMe().getPlayer(A));
    }

    // L4: a search with a wrong password shows the login server's error and enters nothing.
    [Fact]
    public void WrongRoomPasswordShowsTheError()
    {
        Account.getMe().setPlayId(A);
        playermsgMgr.getMe().handle("{\"type\":" + (int)e_basePlayerMsg.e_4v4searchroom + ",\"error\":\"密码错误\"}");
        Assert.Equal("密码错误", ui_messageBox2.getMe()._messageBox.text);
        Assert.Null(p4v4ClientMgr.getMe().m_p2pNetClient);
    }
}
