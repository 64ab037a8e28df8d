using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using Lidgren.Network;
using MasterServer;
using Mode4v4;
using MSCommon;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using _4v4;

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
    readonly EControllerMode m_oldMode = DataMgr.getMe().m_Data.m_ControllerMode;
    readonly NetServer m_server;
    readonly Dictionary<int, Client> m_clients = new Dictionary<int, Client>();
    readonly List<NetPeer> m_peers = new List<NetPeer>();

    class Client
    {
        public int id;
        public NetClient net;
        public NetConnection conn;
        public bool login;
        public playerwebsocketMgr ws;   // its player channel (lobby tests)
        public _4v4RoomInfo room;       // its waiting room as its lobby replies gave it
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
        // as in the engine, a script's exception is logged and the frame goes on: the programs share one scene here, so
        // a message can reach a fighter another program made this very frame, or a handler can shut down the client
        // whose receive loop goes on reading; each test checks what the players see
        EngineLoop.ThrowOnException = false;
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
        if (m_standIns != null) EndLobby();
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
        DataMgr.getMe().m_Data.m_ControllerMode = m_oldMode;
        base.Dispose();
    }

    // The 4v4 scene's objects the code looks up there, from the host's scene table.
    static void Build4v4Scene(Scene scene, LoadSceneMode mode)
    {
        if (scene.name == "4v4") Host.SceneTable.Populate("client", "4v4");
    }

    // One frame of each program: the client on p4v4ClientMgr, then the 4v4 server.
    void Step(float dt = 0.02f)
    {
        CommonConstants.isServer = false;
        p2pPing.getMe().loop();
        EngineLoop.Tick(dt);
        CommonConstants.isServer = true;
        M4v4ServerMgr.Net_Func();
        if (m_standIns != null)
        {
            _4v4LSWebsocketMgr.getMe().loop();
            _4v4LSMsgMgr.getMe().loop();
        }
        p4v4ClientMsgMgr.getMe().loop_SendMsg();
        M4v4Mgr arena = SingletonCurScene<M4v4Mgr>.getMe();
        if (arena != null) arena.TimeCount();
        M4v4ServerMsgMgr.getMe().loop();
        CommonConstants.isServer = false;
    }

    bool Until(Func<bool> done, float dt = 0.02f)
    {
        var sw = Stopwatch.StartNew();
        while (!done() && sw.ElapsedMilliseconds < 20000)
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
            if (m_standIns != null) m_cur.ws = (playerwebsocketMgr)s_ws.GetValue(null);
            m_cur.room = ui_4v4pipeiMgr.m_roominfo;
        }
        if (!m_clients.TryGetValue(id, out m_cur)) m_clients[id] = m_cur = new Client { id = id };
        mgr.m_p2pNetClient = m_cur.net;
        mgr.m_connectPServer = m_cur.conn;
        mgr.m_iszhongzuan = false;
        M4v4ClientMsgLogin.getMe().m_islogin = m_cur.login;
        M4v4ClientMsgLogin.getMe().m_islogining = m_cur.login;
        Account.getMe().setPlayId(id);
        if (m_standIns != null) s_ws.SetValue(null, m_cur.ws);
        ui_4v4pipeiMgr.m_roominfo = m_cur.room;
    }

    // ---- the lobby against the login server's stand-in (run in-process at the ports of net_config.json) ----

    StandInServers m_standIns;
    readonly string m_oldServerIp = CommonConstants.Serverip_p2p;
    readonly int m_oldServerPort = CommonConstants.ServerPort_p2p;
    static readonly FieldInfo s_ws = typeof(playerwebsocketMgr).GetField("g_playerwebsocketMgr", BindingFlags.Static | BindingFlags.NonPublic);

    // The game's once-per-run lobby state, as a fresh start has it.
    static void ResetLobby()
    {
        s_ws.SetValue(null, null);
        SetStatic(typeof(LoginServerMgr), "_instance", null);
        SetStatic(typeof(_4v4LSWebsocketMgr), "g_websocketMgr", null);
        _4v4LSHLogin.getMe().m_islogin = _4v4LSHLogin.getMe().m_islogining = false;
        SetStatic(typeof(DataMgr), "g_itemData", null);
        SetStatic(typeof(Account), "g_logMgr", null);
        skinMgr.skinDatas = new List<SkinData>();
        SetStatic(typeof(ItemResDataMgr), "g_wd", null);
        creatskinlist.flag2 = true;
    }

    // Starts the stand-in servers; the 4v4 server (m_server) registers on the 4v4 channel with the address it listens on,
    // as M4v4ServerMgr does once the master login gave it; each player logs in on the player channel with a new device.
    // Gives the players' ids; the last one logged in is the current client.
    int[] Lobby(params string[] devices)
    {
        ResetLobby();
        m_standIns = new StandInServers(m_persistent, TextWriter.Null);
        CommonConstants.Serverip_p2p = "127.0.0.1";
        CommonConstants.ServerPort_p2p = m_server.Port;
        _4v4LSWebsocketMgr.getMe().connent();
        Assert.True(Until(() => _4v4LSHLogin.getMe().m_islogin));
        new GameObject("xj_GameManager").AddComponent<xj_GameManager>();
        Singleton<netloopDontdestroy>.getMe();
        var ids = new int[devices.Length];
        for (int i = 0; i < devices.Length; i++)
        {
            s_ws.SetValue(null, null);
            playerwebsocketMgr ws = playerwebsocketMgr.getMe();
            ws.connent("127.0.0.1", m_standIns.PlayerPort);
            Assert.True(Until(() => ws.isFirstConnect));
            LoginServerMgr.getMe().m_islogin = false;
            LoginServerMgr.getMe().loginWeixin(devices[i]);
            Assert.True(Until(() => LoginServerMgr.getMe().m_islogin));
            ids[i] = Account.getMe().getPlayId();
            m_clients[ids[i]] = m_cur = new Client { id = ids[i], ws = ws };
        }
        return ids;
    }

    void EndLobby()
    {
        foreach (Client c in m_clients.Values) c.ws?.shutdown();
        _4v4LSWebsocketMgr.getMe().m_ws?.Close();
        m_standIns.Dispose();
        ResetLobby();
        CommonConstants.Serverip_p2p = m_oldServerIp;
        CommonConstants.ServerPort_p2p = m_oldServerPort;
    }

    // Until the current client is admitted to the 4v4 server's room.
    bool Admitted(int id) => Until(() => M4v4ServerRoomMgr.getMe().getPlayer(id) != null && M4v4ClientMsgLogin.getMe().m_islogin);

    // The player's hip stands in the 4v4 zone of Home (as the host's scene table holds it) for half a second.
    static void WalkIntoThe4v4Zone()
    {
        var zone = new GameObject("Open4v4UI");
        zone.AddComponent<Open4v4UI>();
        zone.AddComponent<BoxCollider>().isTrigger = true;
        var hip = new GameObject("Hip");
        hip.AddComponent<Hip>();
        hip.AddComponent<BoxCollider>();
        Host.Host.RealTime = false;
        Assert.StartsWith("trigger", Host.Host.Execute("trigger Open4v4UI Hip hold"));
        Host.Host.Execute("wait 0.6");
        Host.Host.Execute("release Open4v4UI Hip");
    }

    static T Child<T>(Component c, string path) where T : Component => c.transform.Find(path).GetComponent<T>();

    // B opens the 4v4 room list from the Home zone; A creates a room on the creation screen; B's
    // refreshed list shows it (name, 1/8, no lock) and B enters from the list; the 4v4 server admits both (A once its
    // client reads the creation reply: the two share one screen here, which the arena's scene would take).
    [Fact]
    public void CreatedRoomIsListedAndEnteredFromTheList()
    {
        int[] ids = Lobby("dev-a", "dev-b");
        int a = ids[0], b = ids[1];
        Use(b);
        WalkIntoThe4v4Zone();
        ui_4v4RoomList list = ui_4v4RoomList.getMe();
        Assert.NotNull(list);
        room_4v4 slot = list.GetComponentsInChildren<room_4v4>()[0];
        Assert.True(Until(() => Child<Text>(slot, "noroom").text == "——暂无房间——"));

        Use(a);
        list.chuangjian.onClick.Invoke();
        Step();
        ui_chuangjian4v4.getMe().roomNameField.text = "arena";
        ui_chuangjian4v4.getMe().creatRoomBtn.onClick.Invoke();

        Use(b);
        Assert.True(Until(() =>
        {
            list.shuaxin.onClick.Invoke();
            return Child<Text>(slot, "fangjianming").text == "arena";
        }));
        Assert.Equal("1/8", Child<Text>(slot, "wanjiarenshu/PlayerNum").text);
        Assert.False(slot.transform.Find("suo").gameObject.activeSelf);
        Child<Button>(slot, "enter").onClick.Invoke();
        Assert.True(Admitted(b));
        Use(a);
        Assert.True(Admitted(a));
        Assert.Equal(2, M4v4ServerRoomMgr.getMe().getPlayerNum());
        // The arena is loaded with its fight screen, in the 4v4 mode
        Assert.True(Until(() => SceneManager.GetActiveScene().name == "4v4" && ui_4v4fightRoom.getMe() != null));
        Assert.Equal(GameMode.M4v4, xj_GameManager.getMe().GetMode());
    }

    static string Message() => ui_messageBox2.getMe() == null ? null : ui_messageBox2.getMe()._messageBox.text;

    // A creates a room (the creation screen's call) and B enters it by its id (the list's call); both are admitted.
    int[] TwoInALobbyRoom()
    {
        int[] ids = Lobby("dev-a", "dev-b");
        Use(ids[0]);
        _4v4CreateRoom.getMe().send("room", Account.getMe().m_touxiang, "");
        Assert.True(Admitted(ids[0]));
        string roomid = _4v4P_zipeiInfo.curRoomid();
        Use(ids[1]);
        _4v4EnterRoomById.getMe().send(roomid);
        Assert.True(Admitted(ids[1]));
        return ids;
    }

    // The fight screen's room button shows the waiting room once both are seated in it.
    void OpenWaitingRoom()
    {
        Assert.True(Until(() => ui_4v4fightRoom.getMe() != null && ui_4v4pipeiMgr.m_roominfo != null && ui_4v4pipeiMgr.m_roominfo.play.Length == 2));
        ui_4v4fightRoom.getMe().uipipei.onClick.Invoke();
        Assert.True(Until(() => ui_4v4Pipei.getMe() != null && ui_4v4Pipei.isShow()));
        Step();
    }

    // B searches A's locked room by name: a wrong password shows the login server's error and connects nothing;
    // the right one enters.
    [Fact]
    public void SearchByNameNeedsTheRightPassword()
    {
        int[] ids = Lobby("dev-a", "dev-b");
        Use(ids[0]);
        _4v4CreateRoom.getMe().send("locked", Account.getMe().m_touxiang, "pw");
        Assert.True(Admitted(ids[0]));
        Use(ids[1]);
        ui_sousuo4v4.ShowOrHide(true);
        Step();
        ui_sousuo4v4.getMe().roomNameField.text = "locked";
        ui_sousuo4v4.getMe().passwordField.text = "nope";
        ui_sousuo4v4.getMe().enterRoomBtn.onClick.Invoke();
        Assert.True(Until(() => Message() == "密码错误"));
        Assert.Null(p4v4ClientMgr.getMe().m_p2pNetClient);
        ui_sousuo4v4.ShowOrHide(true);
        Step();
        ui_sousuo4v4.getMe().roomNameField.text = "locked";
        ui_sousuo4v4.getMe().passwordField.text = "pw";
        ui_sousuo4v4.getMe().enterRoomBtn.onClick.Invoke();
        Assert.True(Admitted(ids[1]));
    }

    // Quick match puts the second player in the first one's waiting room on the same 4v4 server.
    [Fact]
    public void QuickMatchJoinsTheWaitingRoom()
    {
        int[] ids = Lobby("dev-a", "dev-b");
        foreach (int id in ids)
        {
            Use(id);
            _4v4Pipei.getMe().send();
            Assert.True(Admitted(id));
        }
        Assert.Equal(2, M4v4ServerRoomMgr.getMe().getPlayerNum());
        Assert.Equal(2, ui_4v4pipeiMgr.m_roominfo.play.Length);
    }

    // The seats put A on blue and B on red on the 4v4 server; B's choice of main weapon reaches it.
    [Fact]
    public void SeatsGiveTeamsAndTheLoadoutReachesTheServer()
    {
        int[] ids = TwoInALobbyRoom();
        int a = ids[0], b = ids[1];
        Assert.True(Until(() => M4v4ServerRoomMgr.getMe().getPlayer(b).m_team == ETeam.红队));
        Assert.Equal(ETeam.蓝队, M4v4ServerRoomMgr.getMe().getPlayer(a).m_team);
        Assert.True(Until(() => ui_4v4Pipei.getMe() != null));
        ui_4v4Pipei.getMe().Setweapon(0, E_WeaponType.gun_laser, false);
        Assert.True(Until(() => M4v4ServerRoomMgr.getMe().getPlayer(b).m_WeaponMain == E_WeaponType.gun_laser));
    }

    // The waiting room lends this week's free weapons; the match's start (as the start message's handler
    // does) takes none of them out of the backpack, where the player has one of them too.
    [Fact]
    public void WeekFreeWeaponsStayInTheBackpackAtTheStart()
    {
        int a = TwoInALobbyRoom()[0];
        Use(a);
        SetStatic(typeof(Weapom_weekfree), "g_instance", null);
        OpenWaitingRoom();
        Assert.True(Until(() => Weapom_weekfree.getMe().getzhuwuqi() != E_WeaponType.None));
        int gun = (int)Weapom_weekfree.getMe().getzhuwuqi();
        msg_addItem.getMe().send("weapon", gun, 1);
        Assert.True(Until(() => Owned(a, gun) == 1));
        ui_4v4Pipei.getMe().DeductWeapon();
        msg_addItem.getMe().send("weapon", gun, 1);
        Assert.True(Until(() => Owned(a, gun) == 2));
    }

    // How many of a weapon the login server's stand-in keeps for a player.
    int Owned(int id, int weapon)
    {
        object login = m_standIns.Login;
        Func<string, object> field = name => login.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(login);
        var accounts = (System.Collections.IDictionary)field("m_accounts");
        lock (field("m_lock"))
        {
            var items = (Dictionary<string, Dictionary<int, int>>)accounts[id].GetType().GetField("items").GetValue(accounts[id]);
            return items.TryGetValue("weapon", out var map) && map.TryGetValue(weapon, out int n) ? n : 0;
        }
    }

    // The owner cannot start before the other is ready; B readies, A starts, and the 4v4 server starts the match for both.
    [Fact]
    public void OwnerStartsOnceTheOtherIsReady()
    {
        int[] ids = TwoInALobbyRoom();
        int a = ids[0], b = ids[1];
        Record(M4v4ClientMsgGameStart.getMe());
        Use(a);
        OpenWaitingRoom();
        ui_4v4Pipei.getMe().startgame.onClick.Invoke();
        Until(() => Message() == "还有玩家没有准备");
        Assert.Equal("还有玩家没有准备", Message());
        Use(b);
        OpenWaitingRoom();
        ui_4v4Pipei.getMe().startgame.onClick.Invoke();
        Assert.True(Until(() => Array.Exists(ui_4v4pipeiMgr.m_roominfo.play, p => p.playid == b + "" && p.zhunbei)));
        Use(a);
        ui_4v4Pipei.getMe().startgame.onClick.Invoke();
        Assert.True(Until(() => SingletonCurScene<M4v4Mgr>.getMe().GetGameStart()));
        Use(b);
        Assert.True(Until(() => Got(b, Mode4v4ServerMessageType.GameStart)));
    }

    // The owner's kick takes B out of the waiting room and off the 4v4 server; B is told why.
    [Fact]
    public void OwnerKicksAPlayer()
    {
        int[] ids = TwoInALobbyRoom();
        int a = ids[0], b = ids[1];
        Use(a);
        OpenWaitingRoom();
        ui_4v4Pipei.getMe().pipei_4v4Players[4].transform.Find("close").GetComponent<Button>().onClick.Invoke();
        Use(b);
        Assert.True(Until(() => Message() == "你被房主请出了房间"));
        Assert.True(Until(() => M4v4ServerRoomMgr.getMe().getPlayer(b) == null));
        Assert.NotNull(M4v4ServerRoomMgr.getMe().getPlayer(a));
    }

    // The owner renames the room and sets a password; the other sees both; a chat line reaches him.
    [Fact]
    public void OwnerRenamesTheRoomAndChats()
    {
        int[] ids = TwoInALobbyRoom();
        int a = ids[0], b = ids[1];
        Use(a);
        OpenWaitingRoom();
        ui_4v4Pipei.getMe().roomName.text = "renamed";
        ui_4v4Pipei.getMe().mima.onEndEdit.Invoke("secret");
        ui_4v4Pipei.getMe().input.text = "ready?";
        ui_4v4Pipei.getMe().SendChatBtn.onClick.Invoke();
        Use(b);
        Assert.True(Until(() => ui_4v4pipeiMgr.m_roominfo.name == "renamed" && ui_4v4pipeiMgr.m_roominfo.mima == "secret"));
        OpenWaitingRoom();
        Assert.Equal("renamed", ui_4v4Pipei.getMe().roomName.text);
        Assert.True(Until(() => Array.Exists(ui_4v4Pipei.getMe().pipeichat.GetComponentsInChildren<Text>(), t => t.text.Contains("ready?"))));
    }

    // A invites B into his room; B accepts on the invitation box and is admitted (B is still in Home, so A's
    // client reads its own creation reply afterwards).
    [Fact]
    public void InvitedFriendAcceptsAndEnters()
    {
        int[] ids = Lobby("dev-a", "dev-b");
        int a = ids[0], b = ids[1];
        Use(a);
        _4v4CreateRoom.getMe().send("room", Account.getMe().m_touxiang, "pw");
        Thread.Sleep(200);
        _4v4joinFriend.getMe().send(b + "");
        Use(b);
        ui_inventMessageBox box = null;
        Assert.True(Until(() => (box = UnityEngine.Object.FindObjectOfType<ui_inventMessageBox>()) != null));
        Step();
        box.GetComponentInChildren<PromptBtn>().GetComponent<Button>().onClick.Invoke();
        Assert.True(Admitted(b));
        Use(a);
        Assert.True(Admitted(a));
    }

    // A invites his friend B, online and in no fight (the friends the 4v4 list lets one invite), from the waiting
    // room: an empty seat's invite, the friend list's row, its invite, yes. B accepts on the invitation box, which
    // closes, and is admitted (the two share one game manager here: B's is in the free-for-all mode).
    [Fact]
    public void FriendInvitedFromTheWaitingRoomEnters()
    {
        int[] ids = Lobby("dev-a", "dev-b");
        int a = ids[0], b = ids[1];
        addFriend.getMe().send(a + "");
        Use(a);
        Assert.True(Until(() => UnityEngine.Object.FindObjectOfType<ui_inventMessageBox>() != null));
        Step();
        UnityEngine.Object.FindObjectOfType<ui_inventMessageBox>().GetComponentInChildren<PromptBtn>().GetComponent<Button>().onClick.Invoke();
        _4v4CreateRoom.getMe().send("room", Account.getMe().m_touxiang, "");
        Assert.True(Admitted(a));
        Assert.True(Until(() => ui_4v4fightRoom.getMe() != null));
        ui_4v4fightRoom.getMe().uipipei.onClick.Invoke();
        Assert.True(Until(() => ui_4v4Pipei.getMe() != null && ui_4v4Pipei.isShow()));
        Step();
        Child<Button>(ui_4v4Pipei.getMe().pipei_4v4Players[1], "invent").onClick.Invoke();
        Assert.True(Until(() => ui_4_4FriendLists.getMe() != null && ui_4_4FriendLists.getMe().FriendGrids[0].m_FriendDate != null));
        Step();
        ui_4_4FriendLists.getMe().FriendGrids[0].GetComponent<Button>().onClick.Invoke();
        Step();
        ui_4_4FriendLists.getMe().bg2._yaoqing.onClick.Invoke();
        Step();
        ui_messageBox1.getMe().transform.Find("yes").GetComponent<Button>().onClick.Invoke();
        Assert.True(Until(() => Array.Exists(UnityEngine.Object.FindObjectsOfType<ui_proptip>(), t => t.GetComponentInChildren<Text>().text == "请求发送成功")));

        Use(b);
        xj_GameManager.getMe().ChangeMode(GameMode.DaLuanDou);
        ui_inventMessageBox box = null;
        Assert.True(Until(() => (box = UnityEngine.Object.FindObjectOfType<ui_inventMessageBox>()) != null));
        Step();
        box.GetComponentInChildren<PromptBtn>().GetComponent<Button>().onClick.Invoke();
        Step();
        Assert.True(box == null);
        Assert.True(Admitted(b));
    }

    // At the end of a full match (8 players) the 4v4 server saves each ladder score and the gold on the
    // 4v4 channel; the player sees both when he logs in again.
    [Fact]
    public void GameOverSavesLadderScoreAndGold()
    {
        int a = Lobby("dev-a")[0];
        int gold = Account.getMe().m_gold;
        var go = new GameObject("M4v4Mgr");
        M4v4Mgr arena = go.AddComponent<M4v4Mgr>();
        arena.m_RedBirthPoint = arena.m_BlueBirthPoint = go.transform;
        CommonConstants.isServer = true;
        arena.ServerStartGame();
        for (int i = 0; i < 8; i++)
        {
            var p = new M4v4ServerRoomPlayer { m_playid = i == 0 ? a : 2000 + i, m_team = i < 4 ? ETeam.红队 : ETeam.蓝队, m_LadderScore = 1000 };
            M4v4ServerRoomMgr.getMe().m_roomplayerMap.Add(p.m_playid, p);
        }
        M4v4ServerRoomPlayer me = M4v4ServerRoomMgr.getMe().getPlayer(a);
        me.m_allKillNum = 4;
        me.m_GetGoldnum = 9;
        arena.m_CurGamePlayerNum = 8;
        arena.m_RedTeamScore = 4;
        arena.SetGameOver();
        CommonConstants.isServer = false;
        Assert.Equal(1000 + (int)(4 * 3 * 1.1f), me.m_LadderScore);
        UnityEngine.Object.Destroy(go);
        // the saves go on the 4v4 channel, the login on the player channel: log in again until the saves are in
        var sw = Stopwatch.StartNew();
        do
        {
            LoginServerMgr.getMe().m_islogin = false;
            LoginServerMgr.getMe().loginWeixin("dev-a");
            while (!LoginServerMgr.getMe().m_islogin && sw.ElapsedMilliseconds < 20000) { Frames(1); Thread.Sleep(5); }
        } while (Account.getMe().m_gold != gold + 9 && sw.ElapsedMilliseconds < 20000);
        Assert.Equal(me.m_LadderScore, Account.getMe().m_4v4LadderScore);
        Assert.Equal(gold + 9, Account.getMe().m_gold);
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

    // A second player enters from the list; each client gets the fighters from the 4v4 server.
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

    // Match chat goes through the 4v4 server to the other client.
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

    // The clock runs out; the client sees the time, then the settlement; the room closes.
    [Fact]
    public void ClockEndsTheMatchWithTheSettlement()
    {
        TwoInTheRoom();
        OwnerStarts();
        Record(M4v4ClientMsgGameTimeCount.getMe(), M4v4ClientMsgGameOver.getMe());
        SingletonCurScene<M4v4Mgr>.getMe().m_GameTime = 1;
        SettlementSent();
        Assert.True(Until(() => Got(A, Mode4v4ServerMessageType.GameOver), 0.001f));
        Assert.True(Got(A, Mode4v4ServerMessageType.GameTimeCount));
        Assert.NotNull(ui_4v4settle.getMe());
        Assert.True(Until(() => M4v4ServerRoomMgr.getMe().getPlayerNum() == 0));
        // closing the room drops every player, B too (its client is not running here)
        Assert.True(Until(() => m_server.ConnectionsCount == 0));
    }

    // The settlement shows a player his team's result also when the teams differ in size (a red player left):
    // the second of two blue players sees blue's win.
    [Fact]
    public void SettlementOfUnevenTeamsShowsEachHisTeamsResult()
    {
        Account.getMe().setPlayId(A);
        ui_4v4settle.ShowOrHide(true);
        ui_4v4settle settle = ui_4v4settle.getMe();
        foreach (Image img in new[] { settle.WinImg, settle.Lostimg, settle.Darwimg }) img.gameObject.SetActive(false);
        var blue = new List<settle_4v4> { new settle_4v4 { playerid = B + "" }, new settle_4v4 { playerid = A + "" } };
        var red = new List<settle_4v4> { new settle_4v4 { playerid = "1003" } };
        settle.Update4v4Settle(blue, red, 3, 1);
        Assert.True(settle.WinImg.gameObject.activeSelf);
        Assert.False(settle.Lostimg.gameObject.activeSelf);
    }

    // Waits until the 4v4 server's clock has run out and it has sent the settlement. It closes the room 0.05 s later,
    // which reloads the scene these programs share (and the client's settlement with it): the caller goes on in short frames.
    void SettlementSent() => Assert.True(Until(() => !SingletonCurScene<M4v4Mgr>.getMe().GetGameStart()));

    // Runs as the 4v4 server for one call (its own scene's fighters and handlers).
    static void AsServer(Action a)
    {
        CommonConstants.isServer = true;
        try { a(); } finally { CommonConstants.isServer = false; }
    }

    // A hit on the server's copy of B costs HP; the other client is told B's new HP.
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

    // A holds the attack button of its button controls (as typed on the host); the 4v4 server runs A's
    // attack, and A's fist (or knee: a kick) touching B's body there costs B HP.
    [Theory]
    [InlineData("RightHand")]
    [InlineData("RightKnee")]
    public void AttackButtonAndFistOnBodyCostHp(string limb)
    {
        TwoInTheRoom();
        OwnerStarts();
        Use(A);
        DataMgr.getMe().m_Data.m_ControllerMode = EControllerMode.e_KeyController;   // the player's setting: button controls
        Player_4v4 a = null, b = null;
        Assert.True(Until(() => (a = p4v4ClientRoomMgr.getMe().getPlayer(A)) != null && (b = p4v4ClientRoomMgr.getMe().getPlayer(B)) != null
            && a.m_mobileControl.mkeyController != null));
        // bare hands: the second slot (the shared scene here gives the loadout's gun to the first)
        ui_4v4fightRoom.getMe().fu.onClick.Invoke();
        Assert.True(Until(() => a.m_itemBackpack.GetCurWeaponindex() == 2 && a.m_BehaviorControl.mfight == Fight.EMPTY && a.m_PlayerAttack.CanAttack()));
        int hp = b.getHP();
        Host.Host.Execute("press m_attackbtn");
        Assert.True(Until(() => a.m_PlayerAttack.m_CanMakeDamageNoWeapon));
        Host.Host.Execute("release m_attackbtn");
        string hand = a.transform.Find("Rigidbodies/" + limb).name, body = "Torso";
        string said = null;
        AsServer(() => said = Host.Host.Execute("collide " + hand + "#1 " + body + "#2"));
        Assert.StartsWith("collision", said);
        Assert.True(Until(() => b.getHP() < hp), said);
        Assert.False(a.m_PlayerAttack.m_CanMakeDamageNoWeapon);   // one hit per blow
    }

    // The 4v4 server drops a weapon from the map's pad once the match runs; both clients are told, and the
    // weapon lies at the pad.
    [Fact]
    public void WeaponDropsOnThePadForBothClients()
    {
        TwoInTheRoom();
        Record(M4v4ClientMsgCreateWeaponModel.getMe());
        OwnerStarts();
        // the pad's timer on the 4v4 server (its frames run here as the client's)
        float x = UnityEngine.Object.FindObjectOfType<WeaponRefresh_4v4>().transform.position.x;
        Use(B);
        WeaponModel_4v4 weapon = PadWeapon();
        Assert.True(Got(B, Mode4v4ServerMessageType.CreateWeaponModel));
        Assert.Equal(E_WeaponType.gun_fanbao, weapon.m_WeaponType);
        Assert.Equal(x, weapon.transform.position.x, 1);
        Use(A);
        Assert.True(Until(() => Got(A, Mode4v4ServerMessageType.CreateWeaponModel)));
    }

    // The 4v4 server's pad drops a weapon (its timer, once) and the clients have it; gives it.
    // (The programs share one scene here, so the fighters' loadouts, given again on each program's copy of the start,
    // throw weapons of their own on the floor.)
    WeaponModel_4v4 PadWeapon()
    {
        var pad = UnityEngine.Object.FindObjectOfType<WeaponRefresh_4v4>();
        Step();
        // once its weapon is taken, the pad's own timer drops the next one: then that one is on it already
        var lying = (WeaponModel_4v4)typeof(WeaponRefresh_4v4).GetField("m_weaponModel_4V4", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pad);
        if (lying) return lying;
        var before = WeaponMgr_4v4.getMe().m_WeaponBaseMap.Keys.ToList();
        AsServer(() => typeof(WeaponRefresh_4v4).GetMethod("SendCreate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pad, null));
        WeaponModel_4v4 weapon = null;
        Assert.True(Until(() => (weapon = WeaponMgr_4v4.getMe().m_WeaponBaseMap.Values.FirstOrDefault(w => !before.Contains(w.m_uuid))) != null));
        return weapon;
    }

    // NAME#N, as the host's find lists the objects of that name (weapons in hands and on the floor share names)
    static string Numbered(GameObject go) =>
        go.name + "#" + (UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.gameObject.activeInHierarchy && t.name == go.name).ToList().IndexOf(go.transform) + 1);

    static Player_4v4 Fighter(int id) => p4v4ClientRoomMgr.getMe().getPlayer(id);

    // A stands on the pad's weapon (typed on A's client: trigger Hip#1 gun_fanbao(Clone)) until his client picks it up.
    void PickUpFromThePad()
    {
        TwoInTheRoom();
        OwnerStarts();
        Use(A);
        Assert.True(Until(() => Fighter(A) != null && Fighter(B) != null));
        WeaponBase_4v4 held = Fighter(A).m_itemBackpack.GetWeapon(1);
        WeaponModel_4v4 weapon = PadWeapon();
        Assert.StartsWith("trigger", Host.Host.Execute("trigger Hip#1 " + Numbered(weapon.gameObject)));
        Assert.True(Until(() => Fighter(A).m_itemBackpack.GetWeapon(1) != held && weapon == null));
    }

    // A stands a second on the pad's weapon; the 4v4 server tells B's client that A picked it up, A holds
    // the gun and the weapon has left the pad.
    [Fact]
    public void StandingOnAWeaponPicksItUp()
    {
        Record(M4v4ClientMsgPickUpWeapon.getMe());
        PickUpFromThePad();
        Use(B);
        Assert.True(Until(() => Got(B, Mode4v4ServerMessageType.PickUpWeapon)));
        Assert.Equal(E_WeaponType.gun_fanbao, Fighter(A).m_itemBackpack.GetWeapon(1).m_WeaponType);
        Assert.Equal(Fight.GUN, Fighter(A).m_BehaviorControl.mfight);
    }

    // A gun picked up into a full slot throws the one held: it lands on the floor of every client, away
    // from any pad, and after 10 s on the 4v4 server it is gone from B's client too.
    [Fact]
    public void ThrownWeaponLandsAndExpires()
    {
        PickUpFromThePad();
        WeaponModel_4v4 pad = PadWeapon();
        var before = WeaponMgr_4v4.getMe().m_WeaponBaseMap.Keys.ToList();
        Record(M4v4ClientMsgCreateWeaponModel.getMe(), M4v4ClientMsgNetObjDestroy.getMe());
        Host.Host.Execute("trigger Hip#1 " + Numbered(pad.gameObject));
        Use(B);
        WeaponModel_4v4 thrown = null;
        Assert.True(Until(() => (thrown = WeaponMgr_4v4.getMe().m_WeaponBaseMap.Values.FirstOrDefault(w => !before.Contains(w.m_uuid))) != null));
        Assert.True(Got(B, Mode4v4ServerMessageType.CreateWeaponModel));
        int uuid = thrown.m_uuid;
        // the 4v4 server's frames for 10 s
        for (int i = 0; i < 21; i++) AsServer(() => EngineLoop.Tick(0.5f));
        Assert.True(Until(() => Got(B, Mode4v4ServerMessageType.client_logic_ObjDestroy)));
        Assert.True(Until(() => WeaponMgr_4v4.getMe().FindWeaponModelById(uuid) == null));
    }

    // A weapon lies on the pad when B's client asks for the map's state (as its map's start does on
    // entering); the 4v4 server brings it up to date with the weapon and the map's synced objects. (The programs
    // share one scene here, so B's loading of the map would clear the server's floor: B asks once more.)
    [Fact]
    public void JoinerGetsTheWeaponsOnTheFloor()
    {
        TwoInTheRoom();
        Use(A);
        Assert.True(Until(() => Fighter(A) != null && Fighter(B) != null));
        Use(B);
        Assert.True(Until(() => Fighter(A) != null && Fighter(B) != null));
        PadWeapon();
        Record(M4v4ClientMsgDropWeapon.getMe(), M4v4ClientMsgResetSyncObject.getMe());
        M4v4ClientMsgInitScene.getMe().send();
        Assert.True(Until(() => Got(B, Mode4v4ServerMessageType.DropWeapon) && Got(B, Mode4v4ServerMessageType.ResetSyncObject)));
    }

    // A weapon on the pad slides on the 4v4 server; its next sync (every 0.1 s) tells the clients where it is.
    [Fact]
    public void MovedObjectIsSyncedToTheClients()
    {
        TwoInTheRoom();
        OwnerStarts();
        // both clients up to date first (the programs share the map's objects here, and a client's catch-up
        // clears what it was not told of)
        Use(B);
        Assert.True(Until(() => Fighter(A) != null && Fighter(B) != null));
        Use(A);
        for (int i = 0; i < 10; i++) Step();
        WeaponModel_4v4 weapon = PadWeapon();
        AsServer(() => EngineLoop.Tick(0.2f));
        Record(M4v4ClientMsgOBjSync.getMe());
        Vector3 moved = weapon.transform.position + new Vector3(2, -1, 0);
        weapon.GetComponent<Rigidbody>().position = weapon.transform.position = moved;
        AsServer(() => EngineLoop.Tick(0.2f));
        // a sync sent before the move may still be on its way: wait for the one that carries it
        NetworkSyncObject_4v4 sync = weapon.GetComponent<NetworkSyncObject_4v4>();
        Assert.True(Until(() => Got(A, Mode4v4ServerMessageType.client_logic_ObjectUpdate) && Math.Abs(sync.m_EndPos.x - moved.x) < 0.1f));
        Assert.Equal(moved.y, sync.m_EndPos.y, 1);
    }

    // A picks an emoji on the fight screen's emoji panel (its button m_EmojiBtn shows and hides it); it reaches
    // B's client and the panel closes.
    [Fact]
    public void EmojiReachesTheOtherClient()
    {
        TwoInTheRoom();
        OwnerStarts();
        Record(M4v4ClienntMsgSendEmoji.getMe());
        Use(A);
        Assert.StartsWith("click", Host.Host.Execute("click m_EmojiUI/emojis/1"));
        Use(B);
        Assert.True(Until(() => Got(B, Mode4v4ServerMessageType.SendEmoji)));
        Use(A);
        Assert.True(Until(() => !ui_4v4fightRoom.getMe().m_EmojiUI.gameObject.activeSelf)); // the panel closes 0.2 s after
    }

    // A holds the jump button of his button controls; his fighter jumps and the 4v4 server passes the state to B.
    [Fact]
    public void JumpButtonStateReachesTheOtherClient()
    {
        TwoInTheRoom();
        OwnerStarts();
        Record(M4v4ClientMsgChangeState.getMe());
        Use(A);
        DataMgr.getMe().m_Data.m_ControllerMode = EControllerMode.e_KeyController;
        Assert.True(Until(() => Fighter(A) != null && Fighter(B) != null && Fighter(A).m_mobileControl.mkeyController != null));
        Host.Host.Execute("press m_jumpbtn");
        Assert.True(Until(() => Fighter(A).m_PlayerStateMgr.getCurStateType() == e_play_State_type.e_AiType_jump));
        Host.Host.Execute("release m_jumpbtn");
        Use(B);
        Assert.True(Until(() => Got(B, Mode4v4ServerMessageType.client_logic_ChangeState)));
    }

    // With the sliding-screen controls (the setting's first choice) A's finger, typed on the host, drags up on
    // the left half: his fighter jumps; a tap on the right half is a blow, which the 4v4 server passes back.
    [Fact]
    public void SlidingScreenDragJumpsAndTapStrikes()
    {
        TwoInTheRoom();
        OwnerStarts();
        Record(M4v4ClientMsgGameStart.getMe());
        // B's client has the start (which makes the fighters anew) before A plays
        Use(B);
        Assert.True(Until(() => Got(B, Mode4v4ServerMessageType.GameStart)));
        Use(A);
        DataMgr.getMe().m_Data.m_ControllerMode = EControllerMode.e_PhoneController;
        Assert.True(Until(() => Fighter(A) != null && Fighter(B) != null && Fighter(A).m_mobileControl.mslidingSceenController != null));
        Host.Host.Execute("touch 0 300 300");
        Step();
        Host.Host.Execute("touch 0 300 450");
        Assert.True(Until(() => Fighter(A).m_PlayerStateMgr.getCurStateType() == e_play_State_type.e_AiType_jump));
        Host.Host.Execute("untouch 0");
        ui_4v4fightRoom.getMe().fu.onClick.Invoke();   // bare hands
        Assert.True(Until(() => Fighter(A).m_BehaviorControl.mfight == Fight.EMPTY && Fighter(A).m_PlayerAttack.CanAttack()));
        Host.Host.Execute("touch 1 1000 300");
        Step();
        Host.Host.Execute("untouch 1");
        Assert.True(Until(() => Fighter(A).m_PlayerAttack.m_CanMakeDamageNoWeapon));
    }

    // The 4v4 map's camera follows the player's own fighter.
    [Fact]
    public void CameraFollowsTheOwnFighter()
    {
        TwoInTheRoom();
        OwnerStarts();
        Use(A);
        Assert.True(Until(() => Fighter(A) != null));
        for (int i = 0; i < 30; i++) Step();   // the fighter is put on its birth point 0.5 s after it is made
        // the fighter stands there (a late placement from the network would put it back on its birth point)
        Assert.True(Until(() =>
        {
            Fighter(A).GetComponentInChildren<Hip>().GetComponent<Rigidbody>().position = new Vector3(30, 5, 0);
            return Camera.main.transform.position.x > 25 && Camera.main.transform.position.y > 4;
        }));
    }

    // With a weapon: A picks up a staff lying on the floor, takes it in hand (second slot) and swings it on
    // B: the 4v4 server takes the staff's damage from B's HP.
    [Fact]
    public void StaffHitCostsItsDamage()
    {
        TwoInTheRoom();
        OwnerStarts();
        Use(A);
        Assert.True(Until(() => Fighter(A) != null && Fighter(B) != null));
        M4v4ClientMsgCreateWeaponModel.getMe().SendWeaponModelToAllClient((int)CreateUUID.CreateID(), E_WeaponType.GoldHoop, Vector3.zero, 0);
        WeaponModel_4v4 staff = null;
        Assert.True(Until(() => (staff = WeaponMgr_4v4.getMe().m_WeaponBaseMap.Values.FirstOrDefault(w => w.m_WeaponType == E_WeaponType.GoldHoop)) != null));
        Host.Host.Execute("trigger Hip#1 " + Numbered(staff.gameObject));
        Assert.True(Until(() => Fighter(A).m_itemBackpack.GetWeapon(2) != null));
        ui_4v4fightRoom.getMe().fu.onClick.Invoke();
        Assert.True(Until(() => Fighter(A).m_BehaviorControl.mfight == Fight.SWORD && Fighter(A).m_PlayerAttack.CanAttack()));
        int hp = Fighter(B).getHP();
        Fighter(A).m_PlayerAttack.NetAttack(Vector3.right);
        Assert.True(Until(() => Fighter(A).m_PlayerAttack.m_CanMakeDamageNoWeapon));
        AsServer(() => Host.Host.Execute("collide RightHand#1 Torso#2"));
        Assert.True(Until(() => Fighter(B).getHP() < hp));
        Assert.Equal(hp - 20, Fighter(B).getHP());
    }

    // The monkey skin's passive: a hit on its fighter is free only at the skin's chance (10 in 100), not every time.
    [Fact]
    public void MonkeySkinSparesOnlySomeHits()
    {
        HealthHandle_4v4 monkey = new GameObject("monkey").AddComponent<HealthHandle_4v4>();
        monkey.SetMonkeyPifu(10f);
        int hurt = Enumerable.Range(0, 50).Count(i => monkey.PifuDamage(monkey.gameObject, 20) == 20);
        Assert.True(hurt > 25);
    }

    // The match started on both clients (the start makes the fighters anew), recording what the test reads too; A plays
    // and his fighter holds his loadout's gun, ready to fire.
    void StartedWithTheGunInHand(base4v4ClientMsg recorded)
    {
        TwoInTheRoom();
        OwnerStarts();
        Record(M4v4ClientMsgGameStart.getMe(), recorded);
        Use(B);
        Assert.True(Until(() => Got(B, Mode4v4ServerMessageType.GameStart)));
        Use(A);
        Assert.True(Until(() => Got(A, Mode4v4ServerMessageType.GameStart)));
        Assert.True(Until(() => Fighter(A) != null && Fighter(B) != null && Fighter(A).m_BehaviorControl.mfight == Fight.GUN && Fighter(A).m_PlayerAttack.CanAttack()));
    }

    // A fires his loadout's gun; the bullet is made, and where it hits something on the 4v4 server, B's client
    // is told to make its hit effect.
    [Fact]
    public void GunBulletHitsAndTheOtherClientSeesTheEffect()
    {
        StartedWithTheGunInHand(M4v4ClientMsgCreateDestroyBulletEffect.getMe());
        Fighter(A).m_PlayerAttack.NetAttack(Vector3.right);
        Assert.True(Until(() => GameObject.Find("gun_fanbao_bullet(Clone)") != null));
        string bullet = "gun_fanbao_bullet(Clone)#1", gun = Numbered(Fighter(B).m_itemBackpack.GetWeapon(1).gameObject);
        AsServer(() => Assert.StartsWith("collision", Host.Host.Execute("collide " + bullet + " " + gun)));
        AsServer(() => EngineLoop.Tick(0.02f));   // the bullet goes at the end of the 4v4 server's frame
        Use(B);
        Assert.True(Until(() => Got(B, Mode4v4ServerMessageType.client_logic_CreateDestroyBulletEffect)));
        Assert.NotNull(GameObject.Find("gun_fanbao_hit(Clone)"));
    }

    // A fires his gun until the clip is empty; it reloads (the bar over his head) and after its reload time it
    // fires again: B's client is told of the shot.
    [Fact]
    public void EmptyGunReloadsAndFiresAgain()
    {
        StartedWithTheGunInHand(M4v4ClientMsgPlayerAttack.getMe());
        WeaponBase_4v4 gun = Fighter(A).m_BehaviorControl.m_weapon;
        for (int i = 0; i < gun.m_Ammo; i++) Fighter(A).m_PlayerAttack.NetAttack(Vector3.right);
        Assert.True(Until(() => gun.m_curAmmo == 0));
        Assert.True(Until(() => gun.m_curAmmo == gun.m_Ammo));
        m_got.Clear();
        Fighter(A).m_PlayerAttack.NetAttack(Vector3.right);
        Assert.True(Until(() => gun.m_curAmmo == gun.m_Ammo - 1));
        Use(B);
        Assert.True(Until(() => Got(B, M4v4ClientMsgPlayerAttack.getMe().m_e_type)));
    }

    // A kill moves the killer's team score and streak, tells both clients, and the victim comes back after 3 s.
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

    // A black hole grows alike at the 4v4 server's 20 frames a second and a client's 50: after a second, to the same size.
    [Fact]
    public void BlackHoleGrowsAlikeAtEachFrameRate()
    {
        var server = new GameObject("server");
        SphereCollider serverHole = server.AddComponent<SphereCollider>();
        server.AddComponent<BlackHole_4v4>();
        Frames(20, 0.05f);
        float grown = serverHole.radius;
        var client = new GameObject("client");
        SphereCollider clientHole = client.AddComponent<SphereCollider>();
        client.AddComponent<BlackHole_4v4>();
        Frames(50, 0.02f);
        Assert.True(grown > 0.5f);
        Assert.Equal(grown, clientHole.radius, 3);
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

    // With 8 players the winning side's best is MVP, the losers' best SVP, and each ladder score moves by kills and side.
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

    // B leaves the running match; red has nobody left, so the match ends and A sees the settlement.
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
        Assert.True(Until(() => Got(A, Mode4v4ServerMessageType.GameOver)));
    }

    // B leaves the waiting room; the 4v4 server frees the seat and the room stays for A.
    [Fact]
    public void LeavingTheWaitingRoomFreesTheSeat()
    {
        TwoInTheRoom();
        Assert.True(Until(() => ui_4v4Pipei.getMe() != null));
        ui_4v4Pipei.getMe().onExitroom();
        Assert.True(Until(() => M4v4ServerRoomMgr.getMe().getPlayer(B) == null));
        Assert.NotNull(M4v4ServerRoomMgr.getMe().getPlayer(A));
    }

    // A client that keeps its heartbeat stays; one that goes silent is dropped after 10 s.
    [Fact]
    public void SilentClientIsDropped()
    {
        TwoInTheRoom();
        Use(A);
        Assert.True(Until(() => M4v4ServerRoomMgr.getMe().getPlayer(B) == null, 0.5f));
        Assert.NotNull(M4v4ServerRoomMgr.getMe().getPlayer(A));
    }

    // B leaves from the settings screen (exit, then yes): his client closes its connection and goes back to
    // Home, in the Home mode (the lobby's avatar is a free-for-all fighter again).
    [Fact]
    public void LeavingFromTheSettingsGoesHome()
    {
        TwoInTheRoom();
        Use(B);
        ui_4v4fightRoom.getMe().settingBtn.onClick.Invoke();
        Step();
        UnityEngine.Object.FindObjectOfType<setting_4v4>().m_exit.onClick.Invoke();
        Step();
        ui_messageBox1.getMe().transform.Find("yes").GetComponent<Button>().onClick.Invoke();
        Assert.True(Until(() => SceneManager.GetActiveScene().name == "Home"));
        Assert.Equal(GameMode.Home, xj_GameManager.getMe().GetMode());
        Assert.Null(p4v4ClientMgr.getMe().m_p2pNetClient);
    }

    // A clicks B's seat avatar and confirms; the login server takes the request (B sees it once out of the 4v4
    // mode, where the code shows no invitations).
    [Fact]
    public void FriendRequestFromASeat()
    {
        int[] ids = TwoInALobbyRoom();
        Use(ids[0]);
        OpenWaitingRoom();
        Child<Button>(ui_4v4Pipei.getMe().pipei_4v4Players[4], "touxiang").onClick.Invoke();
        Assert.Equal("是否添加对方为好友？", Message());
        Step();
        Child<Button>(ui_messageBox2.getMe(), "ok").onClick.Invoke();
        Assert.True(Until(() => Array.Exists(UnityEngine.Object.FindObjectsOfType<ui_proptip>(), t => t.GetComponentInChildren<Text>().text == "好友请求已发送")));
    }

    // After the settlement, "again" takes A back to Home and, through the login server's reply, into the
    // same room on the 4v4 server again.
    [Fact]
    public void PlayAgainAfterTheSettlement()
    {
        int[] ids = TwoInALobbyRoom();
        int a = ids[0], b = ids[1];
        Use(b);
        OpenWaitingRoom();
        ui_4v4Pipei.getMe().startgame.onClick.Invoke();
        Use(a);
        OpenWaitingRoom();
        Assert.True(Until(() => Array.Exists(ui_4v4pipeiMgr.m_roominfo.play, p => p.playid == b + "" && p.zhunbei)));
        ui_4v4Pipei.getMe().startgame.onClick.Invoke();
        Assert.True(Until(() => SingletonCurScene<M4v4Mgr>.getMe().GetGameStart()));
        SingletonCurScene<M4v4Mgr>.getMe().m_GameTime = 1;
        SettlementSent();
        Assert.True(Until(() => ui_4v4settle.getMe() != null, 0.001f));
        Step(0.001f);
        Assert.False(M4v4ClientMsgLogin.getMe().m_islogin);
        ui_4v4settle.getMe().again.onClick.Invoke();
        Assert.True(Admitted(a));
    }

    // The 4v4 server goes silent (its frames stop): after 15 s without a heartbeat reply the client says so, and
    // its ok takes the player back to Home.
    [Fact]
    public void SilentServerIsDetected()
    {
        TwoInTheRoom();
        Use(A);
        Assert.True(Until(() => xj_GameManager.getMe().GetMode() == GameMode.M4v4));
        for (int i = 0; i < 40 && Message() != "与房间断开连接，将返回大厅"; i++) EngineLoop.Tick(0.5f);
        Assert.Equal("与房间断开连接，将返回大厅", Message());
        Child<Button>(ui_messageBox2.getMe(), "ok").onClick.Invoke();
        Assert.True(Until(() => SceneManager.GetActiveScene().name == "Home"));
        Assert.Null(p4v4ClientMgr.getMe().m_p2pNetClient);
    }

    // Through the relay: on an IPv6 network B's client goes through the relay, which logs it into the 4v4 server;
    // B's fighter list then comes back through it.
    [Fact]
    public void RelayedClientIsAdmitted()
    {
        int[] ids = Lobby("dev-a", "dev-b");
        new GameObject("NetWorkplayerManager").AddComponent<NetWorkplayerManager>(); // pumps the relay's frames
        Use(ids[0]);
        _4v4CreateRoom.getMe().send("room", Account.getMe().m_touxiang, "");
        Assert.True(Admitted(ids[0]));
        string roomid = _4v4P_zipeiInfo.curRoomid();
        Use(ids[1]);
        GetNetStyle.getMe().setIpv6(true);
        try
        {
            Record(M4v4ClientMsgCreatePlayer.getMe());
            _4v4EnterRoomById.getMe().send(roomid);
            Assert.True(Until(() => M4v4ServerRoomMgr.getMe().getPlayer(ids[1]) != null && M4v4ClientMsgLogin.getMe().m_islogin));
            Assert.True(p4v4ClientMgr.getMe().m_iszhongzuan);
            Assert.True(Until(() => Got(ids[1], Mode4v4ServerMessageType.client_logic_CreatePlayer)));

            // the link shut and opened anew at once: the old socket's late close leaves the new link in place
            pclient.webSocketClient.getMe().shutdown();
            pclient.webSocketClient again = pclient.webSocketClient.getMe();
            again.connent();
            Assert.True(Until(() => again.isConnect()));
            Thread.Sleep(300);
            Assert.Same(again, pclient.webSocketClient.getMe());
        }
        finally
        {
            GetNetStyle.getMe().setIpv6(false);
            pclient.webSocketClient.getMe().shutdown();
            SetStatic(typeof(pclient.webSocketClient), "g_websocketMgr", null);
        }
    }

    // Runs on A's client, then until B has the message of that type.
    void FromAToB(Action send, base4v4ClientMsg handler)
    {
        TwoInTheRoom();
        OwnerStarts();
        Record(handler);
        Assert.True(Until(() => p4v4ClientRoomMgr.getMe().getPlayer(A) != null && p4v4ClientRoomMgr.getMe().getPlayer(B) != null));
        send();
        Use(B);
        Assert.True(Until(() => Got(B, handler.m_e_type)));
    }

    // A's fighter reports its position and aim by itself (every 80 ms); the 4v4 server passes them to B.
    [Fact]
    public void PositionReachesTheOtherClient() => FromAToB(() => { for (int i = 0; i < 10; i++) Step(); }, M4v4ClientMsgPlayerPosRotition.getMe());

    // A switches to his second weapon on the fight screen; B's copy of A switches too.
    [Fact]
    public void WeaponSwitchReachesTheOtherClient() => FromAToB(() => ui_4v4fightRoom.getMe().fu.onClick.Invoke(), M4v4ClientMsgChangeWeapon.getMe());

    // A's skin skill goes to every client.
    [Fact]
    public void SkillReachesTheOtherClient() => FromAToB(() => M4v4ClientMsgReleaseSkill.getMe().SendReleaseSkill(A), M4v4ClientMsgReleaseSkill.getMe());

}
