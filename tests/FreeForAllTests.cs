using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Loader;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using MasterServer;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using HostCmd = Host.Host;

// Free-for-all: the room server and the clients as the host starts them (host -- server, host -- client), each in its
// own load context (its own statics, engine and sockets) in one process, joined as they are outside: Lidgren over
// 127.0.0.1 and the outside servers' stand-ins (stubs/servers) on free ports; the clients driven by typed commands.
public class FreeForAllTests : EngineTest
{
    readonly List<World> m_worlds = new List<World>();
    readonly StandInServers m_servers;
    readonly Lines m_log = new Lines();
    World m_server;

    public FreeForAllTests()
    {
        // this test's own ports (the room server's too), so that servers others run on the shipped ones do not answer
        m_servers = new StandInServers(m_persistent, m_log);
    }

    public override void Dispose()
    {
        foreach (World w in Enumerable.Reverse(m_worlds)) w.Dispose();
        m_servers.Dispose();
        base.Dispose();
    }

    // the stand-ins' console, line by line
    sealed class Lines : TextWriter
    {
        readonly StringBuilder m_all = new StringBuilder();
        public override Encoding Encoding => Encoding.UTF8;
        public override void Write(char c) { lock (m_all) m_all.Append(c); }
        public override string ToString() { lock (m_all) return m_all.ToString(); }
        public bool Has(string text) => ToString().Contains(text);
    }

    // Frames every program (once at least) until done holds (20 s at most).
    bool Run(Func<bool> done, float dt = 0.02f)
    {
        var sw = Stopwatch.StartNew();
        do
        {
            foreach (World w in m_worlds) w.Call("Tick", dt);
            Thread.Sleep(1);
        }
        while (!done() && sw.ElapsedMilliseconds < 20000);
        return done();
    }

    void Until(World w, Func<bool> done, string what)
    {
        Assert.True(Run(done), what + "\n" + w.Call("Do", "list") + "\n" + m_log);
    }

    // The room server started (host -- server): id from the login server, master login, room registered.
    World Server()
    {
        m_server = new World("server");
        m_worlds.Add(m_server);
        m_server.Call("Start", "server");
        Assert.True(Run(() => m_log.Has("registered"), 0.5f), "room not registered\n" + m_log);
        return m_server;
    }

    // A new player (host -- client): the server chooser, quick login and Home.
    World Client()
    {
        World c = new World("device-" + Guid.NewGuid().ToString("N"));
        m_worlds.Add(c);
        c.Call("Start", "client");
        Until(c, () => c.Shown("ui_ChooseServer") && c.Str("Servers") != "0", "no server list");
        c.Do("click Canvas/ui_ChooseServer/m_Queding");
        Until(c, () => c.Shown("ui_GameLogin"), "no login screen");
        c.Do("click Canvas/ui_GameLogin/m_QuickLoginBtn");
        Until(c, () => c.Shown("ui_ConfirmLogin"), "no quick login");
        c.Do("click Canvas/ui_ConfirmLogin/m_ConfirmLoginbtn");
        Until(c, () => c.Shown("ui_gonggao"), "not in Home");
        c.Do("click Canvas/ui_gonggao/closeBtn");
        // a first login's guide: its pages, then the lobby's buttons show
        Until(c, () => c.Shown("ui_yindao"), "no guide");
        for (int i = 0; i < 3; i++) { c.Call("Tick", 0.02f); c.Do("click Canvas/ui_yindao/btn"); }
        return c;
    }

    // Client c walks into the room-list zone in Home: the room list opens.
    void RoomList(World c)
    {
        c.Do("trigger creatroomlist Hip hold");
        Until(c, () => c.Shown("ui_roomlist") && c.Str("ListReady") == "True", "no room list");
    }

    // Client c quick-matched into the room and standing in the map.
    void JoinAndSpawn(World c)
    {
        RoomList(c);
        c.Do("click Canvas/ui_roomlist/quick");
        Until(c, () => c.Str("Mine") == c.Str("Id"), "no own avatar");
    }

    // ---------------------------------------------------------------------------------------------
    // Room server (R)

    [Fact]
    public void RoomServerBootsAndRegistersItsRoom()
    {
        Server();
        Assert.Contains("room server 1 logged in at ", m_log.ToString());
        Assert.Contains(":" + m_server.Str("Port"), m_log.ToString());
        Assert.True(Run(() => m_server.Str("Scene") == "ServerWaitScene"));
    }

    [Fact]
    public void RoomServerAnswersPings()
    {
        Server();
        World c = Client();
        c.Call("Ping", int.Parse(m_server.Str("Port")));
        Assert.True(Run(() => c.Str("PingResult") != ""));
        Assert.InRange(long.Parse(c.Str("PingResult")), 0, 499);
    }

    // A room server nobody has been in for 4 hours of game time unregisters its room and quits.
    [Fact]
    public void IdleRoomServerUnregistersAndQuits()
    {
        Server();
        m_server.Call("FixedStep", 10f);                         // the room loop runs in FixedUpdate: 20 steps of 10 s a frame
        Assert.True(Run(() => m_server.Str("Quit") == "True" && m_log.Has("room 1 unregistered"), 200f), m_log.ToString());
    }

    // ---------------------------------------------------------------------------------------------
    // Find, join and play (B, C, D): one client direct over UDP, the other through the relay.

    // Quick match from Home's room list; the server loads the map too and has the player's level from the login server.
    [Fact]
    public void QuickMatchFromTheRoomListSpawnsThePlayer()
    {
        Server();
        World a = Client();
        JoinAndSpawn(a);
        Assert.Equal(HostMap, a.Str("Scene"));
        Assert.Equal(HostMap, m_server.Str("Scene"));
        Assert.Equal("1", m_server.Str("Level:" + a.Str("Id")));
    }

    // A room created from the room list's create screen (name, password, 2 players) takes its creator (the
    // login server sets the room's size); found from the search screen by its id, a wrong password shows the login
    // server's error and joins nothing, the right one enters.
    [Fact]
    public void RoomCreatedAndFoundThroughTheRoomListScreens()
    {
        Server();
        World a = Client(), b = Client();
        RoomList(a);
        a.Do("click Canvas/ui_roomlist/creatroomBtn");
        Until(a, () => a.Shown("ui_chuangjian"), "no create screen");
        a.Do("type Canvas/ui_chuangjian/roomNameField mine");
        a.Do("type Canvas/ui_chuangjian/passwordField secret");
        a.Do("click Canvas/ui_chuangjian/Btn_2");
        a.Do("click Canvas/ui_chuangjian/creatRoomBtn");
        Until(a, () => a.Str("Mine") == a.Str("Id"), "not in the new room");
        Assert.Equal("房间号:1", a.Str("Text:Canvas/ui_fightRoom/roomId"));
        Assert.True(Run(() => m_server.Str("MaxPlay") == "2"));
        RoomList(b);
        b.Do("click Canvas/ui_roomlist/sousuoBtn");
        Until(b, () => b.Shown("ui_sousuo"), "no search screen");
        b.Do("type Canvas/ui_sousuo/roomNameField 1");
        b.Do("type Canvas/ui_sousuo/passwordField wrong");
        b.Do("click Canvas/ui_sousuo/EnterRoomBtn");
        Until(b, () => b.Str("Box") == "密码错误", "no wrong-password box");
        Assert.Equal("False", b.Str("InRoom"));
        b.Do("click Canvas/ui_Prompt2/ok");
        b.Do("type Canvas/ui_sousuo/passwordField secret");
        b.Do("click Canvas/ui_sousuo/EnterRoomBtn");
        Until(b, () => b.Str("Mine") == b.Str("Id"), "not in A's room");
        Assert.Equal(string.Join(",", new[] { int.Parse(a.Str("Id")), int.Parse(b.Str("Id")) }.OrderBy(i => i)), m_server.Str("Players"));
    }

    // The heartbeat keeps a player in the room well past its 15 s limit.
    [Fact]
    public void HeartbeatKeepsThePlayerInTheRoom()
    {
        Server();
        World a = Client();
        JoinAndSpawn(a);
        for (int i = 0; i < 1000; i++) Run(() => true);
        Assert.Equal("", a.Str("Box"));
        Assert.Equal(a.Str("Id"), m_server.Str("Players"));
    }

    // The second client comes through the relay (an IPv6 network), joins mid-round and is parked; the lava ends
    // that round with its result and the login server's reward, the next map brings both in alive and keeps them
    // past the heartbeat's limit; a position reaches the other client.
    [Fact]
    public void TwoPlayersPlayARoundThroughTheRoomServer()
    {
        Server();
        World a = Client(), b = Client();
        int ia = int.Parse(a.Str("Id")), ib = int.Parse(b.Str("Id"));
        string both = string.Join(",", new[] { ia, ib }.OrderBy(i => i));
        JoinAndSpawn(a);
        b.Call("Ipv6");
        JoinAndSpawn(b);
        Assert.Equal("True", b.Str("Relayed"));
        Assert.True(Run(() => a.Str("Players") == both && b.Str("Players") == both));
        Assert.Equal("True", b.Str("Dead:" + ib));               // joined mid-round: a spectator

        // the lone player steps into the lava: the round ends, each gets the loser's reward (5 gold), the next map brings both in alive
        m_server.Do("trigger Lava " + Body + "#1");
        Assert.True(Run(() => a.Str("Gold") == "105" && b.Str("Gold") == "105"), "no reward shown\n" + m_log);
        Assert.True(Run(() => a.Str("Dead:" + ib) == "False" && b.Str("Dead:" + ib) == "False" && a.Str("Dead:" + ia) == "False"
            && b.Str("Dead:" + ia) == "False" && m_server.Str("Dead:" + ib) == "False"), "no second round");

        a.Call("MoveMine", 4f, 2f);
        Assert.True(Run(() => b.Str("EndPos:" + ia) == "4,2"));

        for (int i = 0; i < 1000; i++) Run(() => true);           // 20 s: both stay in
        Assert.Equal("", a.Str("Box") + b.Str("Box"));
        Assert.Equal(both, m_server.Str("Players"));
    }

    // From typed commands: A holds the attack button; on the room server, where HP is reckoned, his
    // fist meets B's body (the avatars share a name: #N counts them in the order made, A's first): a hit costs HP on
    // both screens; the hit that kills ends the round with A the winner and the login server's reward on each screen.
    [Fact]
    public void TypedPunchesKillAndTheWinnerIsShown()
    {
        Server();
        World a = Client(), b = Client();
        string ib = b.Str("Id");
        BothInTheNextRound(a, b);
        Assert.Contains("#2 at", (string)m_server.Call("Do", "find " + Fist));

        // the fist lands while the punch is on (0.3 s from its echo on the server), once a punch
        a.Do("point 900 400");
        a.Do("press Mouse0");
        string ia = a.Str("Id"), hit = "collide " + Fist + "#1 " + Body + "#2";
        Assert.True(Run(() => m_server.Str("Punching:" + ia) == "True"));
        m_server.Do(hit);
        Assert.True(Run(() => a.Str("Hp:" + ib) == "90" && b.Str("Hp:" + ib) == "90"));
        for (int i = 0; i < 30 && m_server.Str("Dead:" + ib) != "True"; i++)
        {
            Assert.True(Run(() => m_server.Str("Punching:" + ia) == "False") && Run(() => m_server.Str("Punching:" + ia) == "True"));
            m_server.Do(hit);
        }
        Assert.True(Run(() => a.Str("Winner") == a.Str("Name") && b.Str("Winner") == a.Str("Name")), b.Str("Winner"));
        Assert.True(Run(() => a.Str("Gold") == "115" && b.Str("Gold") == "110"), a.Str("Gold") + " " + b.Str("Gold"));
        Assert.Contains("player " + ia + " won: +10 gold", m_log.ToString());
    }

    // A and B quick-match (B joins A's round and waits); the lava ends A's lone round; the next brings both in alive.
    void BothInTheNextRound(World a, World b)
    {
        string ib = b.Str("Id");
        JoinAndSpawn(a);
        JoinAndSpawn(b);
        m_server.Do("trigger Lava " + Body + "#1");
        Assert.True(Run(() => a.Str("Gold") == "105" && a.Str("Dead:" + ib) == "False" && b.Str("Dead:" + ib) == "False" && m_server.Str("Dead:" + ib) == "False"));
    }

    // A's punch lands on B on B's own screen, where the blow knocks him back: the force reaches A's screen and the
    // room server, which push B's body the same way (sideways: the bodies' speed across, where nothing else moves them).
    [Fact]
    public void KnockbackReachesTheOtherScreen()
    {
        Server();
        World a = Client(), b = Client();
        string ia = a.Str("Id"), ib = b.Str("Id");
        BothInTheNextRound(a, b);
        Assert.Equal("0", a.Str("Push:" + ib));
        a.Do("point 900 400");
        a.Do("press Mouse0");
        Assert.True(Run(() => b.Str("Punching:" + ia) == "True"));
        b.Do("collide " + Fist + "#1 " + Body + "#2");
        Assert.True(Run(() => a.Str("Push:" + ib) != "0" && m_server.Str("Push:" + ib) != "0"), b.Str("Push:" + ib));
    }

    const string Body = "Characterdefult1(Clone)/Rigidbodies/Hip", Fist = Body + "/Torso/RightArm/RightElbow/RightHand";

    const string HostMap = Host.SceneTable.FightMap;

    // The room list shows the registered room, its players and the ping's strength (a local ping: full bars).
    [Fact]
    public void RoomListShowsTheRoomWithItsPing()
    {
        Server();
        World a = Client(), b = Client();
        JoinAndSpawn(a);
        RoomList(b);
        const string Room = "Canvas/ui_roomlist/room0/HasRoom/";
        Assert.True(Run(() => b.Str("Sprite:" + Room + "net") == "wifi_3"), b.Str("Sprite:" + Room + "net"));
        Assert.Equal("房间号:1", b.Str("Text:" + Room + "fangjianhao"));
        Assert.Equal("玩家数:1/8", b.Str("Text:" + Room + "renshu"));
    }

    // Leaving from the fight's settings: the room server drops the player, the login server frees his
    // place (the room list shows it empty) and the client is back in Home.
    [Fact]
    public void LeavingFromTheSettingsReturnsHome()
    {
        Server();
        World a = Client();
        JoinAndSpawn(a);
        a.Do("click Canvas/ui_fightRoom/setting");
        a.Do("click Canvas/ui_Setting/setting/m_exit");
        a.Do("click Canvas/ui_Prompt/yes");
        Assert.True(Run(() => m_server.Str("InServerRoom") == "" && a.Str("Scene") == "Home"), m_log.ToString());
        RoomList(a);
        Assert.True(Run(() => a.Str("Text:Canvas/ui_roomlist/room0/HasRoom/renshu") == "玩家数:0/8"));
    }

    // A player who does nothing for 50 s is warned, and removed at 60 s.
    [Fact]
    public void IdlePlayerIsWarnedThenRemoved()
    {
        Server();
        World a = Client();
        JoinAndSpawn(a);
        Assert.True(Run(() => a.Str("Box") == "10s内不操作将会踢出游戏", 0.25f));
        Assert.Equal(a.Str("Id"), m_server.Str("InServerRoom"));
        Assert.True(Run(() => m_server.Str("InServerRoom") == "", 0.25f));
    }

    // Going to the background (the host's pause) marks the player away on the room server; coming back
    // asks the login server whether he is still in the room, reloads the map's state and clears the mark.
    [Fact]
    public void BackgroundMarksAwayAndComingBackRejoins()
    {
        Server();
        World a = Client();
        JoinAndSpawn(a);
        string id = a.Str("Id");
        a.Do("pause on");
        Assert.True(Run(() => m_server.Str("Afk:" + id) == "True"));
        a.Do("pause off");
        Assert.True(Run(() => m_server.Str("Afk:" + id) == "False"));
        Assert.Equal(HostMap, a.Str("Scene"));
    }

    // From the death screen a player switches rooms: with a second room server up (its own program, on the
    // next free port), the login server sends him to the other room; the first one lets him go. The code keeps the
    // screen's switch button hidden (nothing shows it), so its listener is called as its click would.
    [Fact]
    public void DeathScreenSwitchesToAnotherRoom()
    {
        Server();
        World other = new World("server2");
        m_worlds.Add(other);
        other.Call("Start", "server");
        Assert.True(Run(() => m_log.Has("room 2 registered"), 0.5f), m_log.ToString());
        World a = Client();
        JoinAndSpawn(a);
        string id = a.Str("Id");
        World first = m_server.Str("InServerRoom") == id ? m_server : other, second = first == m_server ? other : m_server;
        first.Do("trigger Lava " + Body);
        Assert.True(Run(() => a.Str("DeathMask") == "True"));
        a.Call("SwitchRoom");
        Assert.True(Run(() => second.Str("InServerRoom") == id && first.Str("InServerRoom") == "" && a.Str("Mine") == id), m_log.ToString());
    }

    // The skin skill (key F) runs on the other screen and on the room server too: there it starts its 20 s
    // cooling-down (the placeholder skin's active time is 0, so its effect ends at once).
    [Fact]
    public void SkinSkillRunsOnTheOtherScreen()
    {
        Server();
        World a = Client(), b = Client();
        JoinAndSpawn(a);
        JoinAndSpawn(b);
        string ia = a.Str("Id");
        Assert.Equal("False", b.Str("Cooling:" + ia));
        a.Do("press F");
        Assert.True(Run(() => b.Str("Cooling:" + ia) == "True" && m_server.Str("Cooling:" + ia) == "True"));
    }

    // A bomb the room server drops (the call a random map's RandBoom makes) falls at the same place on both screens.
    [Fact]
    public void ServerDroppedBombReachesBothScreens()
    {
        Server();
        World a = Client(), b = Client();
        JoinAndSpawn(a);
        JoinAndSpawn(b);
        m_server.Call("DropBomb", 3f, 4f);
        Assert.True(Run(() => a.Str("Find:BoomDidan(Clone)") == "BoomDidan(Clone)#1 at (3.00, 4.00, 0.00)" && b.Str("Find:BoomDidan(Clone)") == a.Str("Find:BoomDidan(Clone)")));
    }

    // A player uses an item (the call the fight HUD's item makes once he owns one): the other screen shows the tip
    // with his name; the room server keeps it for the next round, where he comes in big on both screens.
    [Fact]
    public void UsedItemIsToldAndTakesEffectNextRound()
    {
        Server();
        World a = Client(), b = Client();
        JoinAndSpawn(a);
        JoinAndSpawn(b);
        string ia = a.Str("Id");
        a.Call("UseBig");
        Assert.True(Run(() => b.Str("PropTip") == a.Str("Name") + "使用了巨化药剂,下一回合生效"), b.Str("PropTip"));
        Assert.Equal("1", b.Str("Scale:" + ia));
        m_server.Do("trigger Lava " + Body + "#1");
        Assert.True(Run(() => a.Str("Scale:" + ia) == "2" && b.Str("Scale:" + ia) == "2"));
    }

    // A mecha ticket seats its owner in the flying mecha next round on both screens; its main gun (keypad 2) goes
    // through the room server, and on the other screen that mecha charges and fires its laser.
    [Fact]
    public void MechaMainGunFiresOnTheOtherScreen()
    {
        Server();
        World a = Client(), b = Client();
        JoinAndSpawn(a);
        JoinAndSpawn(b);
        a.Call("UseMecha");
        m_server.Do("trigger Lava " + Body + "#1");
        Assert.True(Run(() => b.Str("Find:feidie(Clone)").StartsWith("feidie(Clone)#1")), b.Str("Find:feidie(Clone)"));
        a.Do("press Keypad2");
        a.Do("release Keypad2");
        Assert.True(Run(() => b.Str("Find:FeidieMainLaser(Clone)").Contains("#1")), m_log.ToString());
    }

    // A chat line reaches the other player as a tip over the sender.
    [Fact]
    public void ChatReachesTheOtherPlayer()
    {
        Server();
        World a = Client(), b = Client();
        JoinAndSpawn(a);
        JoinAndSpawn(b);
        a.Call("Chat", "hello");
        Assert.True(Run(() => b.Str("Chat:" + a.Str("Id")) == "hello"));
    }

    // A line typed in the fight HUD's chat box reaches the other player with its banned words starred out.
    [Fact]
    public void TypedChatHasBannedWordsStarred()
    {
        Server();
        World a = Client(), b = Client();
        JoinAndSpawn(a);
        JoinAndSpawn(b);
        a.Do("type Canvas/ui_fightRoom/shejiao/shejiaoBG/PCtypingBtn \"you fool\"");
        Assert.True(Run(() => b.Str("Chat:" + a.Str("Id")) == "you ****"));
    }

    // A picks an emoji from the fight HUD's panel: it shows over A on B's screen for 2 s; the panel's emoji is
    // still there for the next one.
    [Fact]
    public void EmojiShowsOverTheSenderOnTheOtherScreen()
    {
        Server();
        World a = Client(), b = Client();
        JoinAndSpawn(a);
        JoinAndSpawn(b);
        for (int i = 0; i < 2; i++)
        {
            a.Do("click Canvas/ui_fightRoom/m_EmojiBtn");
            a.Do("click Canvas/ui_fightRoom/m_EmojiUI/grid/emoji0");
            Assert.True(Run(() => b.Str("Find:Canvas/EmojiObj(Clone)").StartsWith("Canvas/EmojiObj(Clone)#1 at")), b.Str("Find:EmojiObj(Clone)"));
            Assert.True(Run(() => b.Str("Find:Canvas/EmojiObj(Clone)").StartsWith("no active object"), 0.1f));
        }
    }

    // In the fight, the client pings the room server each second (from 4 s on): the HUD's network icon shows the
    // strength (a local ping: full bars).
    [Fact]
    public void FightHudShowsThePing()
    {
        Server();
        World a = Client();
        JoinAndSpawn(a);
        Assert.Equal("", a.Str("Sprite:Canvas/ui_fightRoom/wangluo"));
        Assert.True(Run(() => a.Str("Sprite:Canvas/ui_fightRoom/wangluo") == "wifi_3", 0.1f));
    }

    // The fight HUD: the HUD shows the room's id; the crown of the room's first player (A) shows over his head
    // on B's screen, none over B's.
    [Fact]
    public void FightShowsTheRoomIdAndTheCrown()
    {
        Server();
        World a = Client(), b = Client();
        JoinAndSpawn(a);
        JoinAndSpawn(b);
        Assert.Equal("房间号:1", b.Str("Text:Canvas/ui_fightRoom/roomId"));
        Assert.True(Run(() => b.Str("Crown:" + a.Str("Id")) == "True"));
        Assert.Equal("False", b.Str("Crown:" + b.Str("Id")));
    }

    // Client c clicks yes on the confirm box.
    void Yes(World c)
    {
        Until(c, () => c.Shown("ui_Prompt"), "no confirm box");
        c.Do("click Canvas/ui_Prompt/yes");
    }

    // Client c accepts the request or invitation box it shows.
    void Accept(World c)
    {
        Until(c, () => c.Str("Text:Canvas/ui_Invent(Clone)/_name") != "", "no invitation box");
        c.Do("click Canvas/ui_Invent(Clone)/yes");
    }

    // In the room, a clicks b's icon on the fight HUD and confirms; b accepts the request; both lists show the other.
    [Fact]
    public void FriendAddedFromAPlayerIcon()
    {
        Server();
        World a = Client(), b = Client();
        JoinAndSpawn(a);
        JoinAndSpawn(b);
        Until(a, () => a.Str("Text:Canvas/ui_fightRoom/Names/1") != "", "no second icon");
        int i = a.Str("Text:Canvas/ui_fightRoom/Names/0") == "游客" + b.Str("Id") ? 0 : 1;
        a.Do("click Canvas/ui_fightRoom/players/icon" + i);
        Yes(a);
        Accept(b);
        Assert.True(Run(() => a.Str("Friends") == "游客" + b.Str("Id") && b.Str("Friends") == "游客" + a.Str("Id")));
    }

    // b, in Home, adds a (in the room) by id; a accepts, opens the HUD's friend list and invites b; b accepts and joins a's room.
    [Fact]
    public void FriendInvitedIntoTheFight()
    {
        Server();
        World a = Client(), b = Client();
        JoinAndSpawn(a);
        b.Do("click Canvas/ui_MainScene/friend/friendBtn");
        b.Do("click Canvas/ui_Friend/AddFriend");
        b.Do("type Canvas/ui_AddFriend/input " + a.Str("Id"));
        b.Do("click Canvas/ui_AddFriend/queding");
        Accept(a);
        a.Do("click Canvas/ui_fightRoom/friend");
        Until(a, () => a.Str("Text:Canvas/ui_fightFriendLists/scrollRect/content/grid0/m_PlayerName") == "游客" + b.Str("Id"), "no friend row");
        a.Do("click Canvas/ui_fightFriendLists/scrollRect/content/grid0");
        a.Do("click Canvas/ui_fightFriendLists/bg2/_yaoqing");
        Yes(a);
        Until(a, () => a.Str("Tip") == "请求发送成功", "no tip");
        Accept(b);
        Until(b, () => b.Str("Mine") == b.Str("Id"), "b not in the room");
        Assert.Contains(b.Str("Id"), m_server.Str("InServerRoom"));
    }

    // The room server drops weapons at the map's drop points (5 s into the round), the same on each screen,
    // and where one moves on the server, it moves on each screen;
    // A (alone alive in the first round) touches a gold hoop: the server gives it to him and B sees it in his hand; key B throws
    // it (B sees it leave the hand); picked up again and used to the end of its ammo, it drops from the hand on B's screen too;
    // fallen off the map on the server, it is destroyed on both screens.
    [Fact]
    public void ServerWeaponsArePickedUpThrownAndDropped()
    {
        Server();
        World a = Client(), b = Client();
        JoinAndSpawn(a);
        JoinAndSpawn(b);
        string ia = a.Str("Id");
        Assert.True(Run(() => a.Str("Weapons:GoldHoop") != "" && b.Str("Weapons") == a.Str("Weapons") && m_server.Str("Weapons") == a.Str("Weapons"), 0.1f), m_log.ToString());
        string uuid = a.Str("Weapons:GoldHoop").Split(',')[0];
        m_server.Call("MoveWeapon", uuid, 4f, 2f);               // it moves on the server (as its physics would move it)
        Assert.True(Run(() => a.Str("WeaponAt:" + uuid) == "4,2" && b.Str("WeaponAt:" + uuid) == "4,2"));
        a.Do("collide " + a.Str("Weapon:" + uuid) + " " + Body + "#1");
        Assert.True(Run(() => b.Str("Holds:" + ia) == uuid && m_server.Str("Holds:" + ia) == uuid && a.Str("Holds:" + ia) == uuid));
        a.Do("press B");
        a.Do("release B");
        Assert.True(Run(() => b.Str("Holds:" + ia) == "" && a.Str("Holds:" + ia) == "" && m_server.Str("Holds:" + ia) == ""));

        for (int i = 0; i < 60; i++) Run(() => true);            // 1.2 s: the thrown weapon can be touched again
        a.Do("collide " + a.Str("Weapon:" + uuid) + " " + Body + "#1");
        Assert.True(Run(() => b.Str("Holds:" + ia) == uuid));
        a.Do("point 900 400");
        a.Do("press Mouse0");                                    // used while held: 10 uses, then it drops
        Assert.True(Run(() => b.Str("Holds:" + ia) == "" && a.Str("Holds:" + ia) == "" && m_server.Str("Holds:" + ia) == "", 0.1f), a.Str("Ammo:" + ia));

        m_server.Call("MoveWeapon", uuid, 0f, -100f);            // fallen off the map on the server, it goes from both screens
        Assert.True(Run(() => !a.Str("Weapons").Contains(uuid) && !b.Str("Weapons").Contains(uuid)));
    }

    // A picks up a gun the room server dropped and fires once: the shot makes its bullet on B's screen; where
    // the bullet hits something on A's screen (not a fighter), the effect it reports to the room server shows on B's.
    [Fact]
    public void GunShotAndItsBulletEffectReachTheOtherScreen()
    {
        Server();
        World a = Client(), b = Client();
        JoinAndSpawn(a);
        JoinAndSpawn(b);
        string ia = a.Str("Id");
        Assert.True(Run(() => a.Str("Weapons:gun_fanbao") != "" && b.Str("Weapons") == a.Str("Weapons"), 0.1f));
        string uuid = a.Str("Weapons:gun_fanbao").Split(',')[0];
        a.Do("collide " + a.Str("Weapon:" + uuid) + " " + Body + "#1");
        Assert.True(Run(() => a.Str("Holds:" + ia) == uuid));
        a.Do("point 900 400");
        a.Do("press Mouse0");
        a.Do("release Mouse0");
        // short frames: A's bullet lives 2 s of game time, and under load the relay takes more frames
        Assert.True(Run(() => b.Str("Find:gun_fanbao_bullet(Clone)").StartsWith("gun_fanbao_bullet(Clone)#1 at"), 0.005f));
        Assert.Equal("no active object named gun_fanbao_hit(Clone)", b.Str("Find:gun_fanbao_hit(Clone)"));
        string other = a.Str("Weapons").Split(',').First(w => w != uuid);   // on A's screen the bullet meets a weapon lying there
        a.Do("collide gun_fanbao_bullet(Clone) " + a.Str("Weapon:" + other));
        Assert.True(Run(() => b.Str("Find:gun_fanbao_hit(Clone)").StartsWith("gun_fanbao_hit(Clone)#1 at")));
    }

    // ---------------------------------------------------------------------------------------------
    // A World: one program in its own load context, with its own device id and persistent folder (the process's
    // environment is set for it before each call).
    sealed class World : IDisposable
    {
        readonly Ctx m_ctx = new Ctx();
        readonly Type m_side;
        readonly string m_device, m_data;
        public World(string device)
        {
            m_device = device;
            m_data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_data);
            m_side = m_ctx.LoadFromAssemblyName(new AssemblyName("tests")).GetType(typeof(Side).FullName);
        }
        public object Call(string name, params object[] args)
        {
            Environment.SetEnvironmentVariable("UNITY_DEVICE_UNIQUE_IDENTIFIER", m_device);
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", m_data);
            try { return m_side.GetMethod(name, BindingFlags.Static | BindingFlags.Public).Invoke(null, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }
        public string Str(string what) => (string)Call("Get", what);
        public bool Shown(string screen) => (bool)Call("Shown", screen);
        public void Do(string line) => Assert.DoesNotContain("error", (string)Call("Do", line));
        public void Dispose()
        {
            try { Call("Stop"); } catch (Exception) { }
            Environment.SetEnvironmentVariable("UNITY_DEVICE_UNIQUE_IDENTIFIER", null);
            m_ctx.Unload();
            try { Directory.Delete(m_data, true); } catch (IOException) { }
        }

        sealed class Ctx : AssemblyLoadContext
        {
            static readonly string[] Own = { "tests", "host", "Assembly-CSharp", "stubs", "Lidgren.Network", "LitJSON", "Newtonsoft.Json" };
            public Ctx() : base(true) { }
            protected override Assembly Load(AssemblyName n) =>
                Array.IndexOf(Own, n.Name) >= 0 ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, n.Name + ".dll")) : null;
        }
    }

    // What runs inside a world: the host's start of the program, its typed commands and looks at its state.
    public static class Side
    {
        static string s_ping = "";

        public static void Start(string program)
        {
            EngineLoop.ThrowOnException = true;
            HostCmd.RealTime = false;
            HostCmd.Start(program);
        }

        public static void Stop()
        {
            if (masterServer_P2PMgr.getMe().m_p2pNet != null) masterServer_P2PMgr.getMe().m_p2pNet.Shutdown("bye");
            if (pClientMgr.getMe().m_p2pNetClient != null) pClientMgr.getMe().m_p2pNetClient.Shutdown("bye");
            playerwebsocketMgr.getMe().shutdown();
            pclient.webSocketClient.getMe().shutdown();
            EngineLoop.Reset();
        }

        // a frame as the host runs it; a longer step where only time matters (the server's start-up waits)
        public static void Tick(float dt)
        {
            if (dt > HostCmd.Step) EngineLoop.Tick(dt);
            else HostCmd.Frame();
        }
        public static string Do(string line) { string r = HostCmd.Execute(line); HostCmd.Frame(); return r; }
        public static bool Shown(string screen) =>
            Singleton<ContextManager>.Instance._contextStack_Ex.Values.Any(ui => ui._GameObject != null && ui._GameObject.name == screen);
        public static void Ping(int port) => p2pPing.getMe().ping("127.0.0.1", port, n => s_ping = n.ToString(), false);
        public static void Ipv6() => GetNetStyle.getMe().setIpv6(true);
        public static void MoveWeapon(string uuid, float x, float y) => WeaponMgr.getMe().FindWeaponById(long.Parse(uuid)).transform.position = new Vector3(x, y, 0);
        public static void MoveMine(float x, float y) => Singleton<pClientRoomMgr>.getMe().getMySelf().transform.position = new Vector3(x, y, 0);

        public static void SwitchRoom() => UnityEngine.Object.FindObjectOfType<UI_PlayerDeathMask>().chequhuanBtn.onClick.Invoke();
        public static void DropBomb(float x, float y) => pClientCreateBoomDan.getMe().SendToServer(x, y);
        public static void UseBig() => pClientMsgPlayerUseItem.getMe().SendChangeSize(Account.getMe().getPlayId(), PropType.Big);
        public static void UseMecha() => pClientMsgPlayerUseItem.getMe().SendChangeSize(Account.getMe().getPlayId(), PropType.FlyMecha);
        public static void FixedStep(float seconds) => Time.fixedDeltaTime = seconds;
        public static void Chat(string text) => pClienntMsgChat.getMe().SendStrToServer(text);

        public static string Get(string what)
        {
            switch (what)
            {
                case "Id": return Account.getMe().getPlayId().ToString();
                case "Servers": return ui_ChooseServer.getMe() == null ? "0" : ui_ChooseServer.getMe().m_dropDownItem.options.Count.ToString();
                case "Port": return CommonConstants.getpServerPort().ToString();
                case "Scene": return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
                case "PingResult": return s_ping;
                case "Relayed": return pClientMgr.getMe().m_iszhongzuan.ToString();
                case "Players": return string.Join(",", Enumerable.Range(0, Singleton<pClientRoomMgr>.getMe().m_roomplayerMap.Count).Select(i => Singleton<pClientRoomMgr>.getMe().m_roomplayerMap.getKeyByIndex(i)).OrderBy(k => k));
                case "InServerRoom": return string.Join(",", Enumerable.Range(0, PSERVER.pServerRoomMgr.getMe().m_roomplayerMap.Count).Select(i => PSERVER.pServerRoomMgr.getMe().m_roomplayerMap.getKeyByIndex(i)).OrderBy(k => k));
                case "ListReady": return GameObject.Find("Canvas/ui_roomlist/quick").GetComponent<UnityEngine.UI.Button>().enabled.ToString();  // the list came
                case "Gold": return Account.getMe().m_gold.ToString();
                case "Friends": return string.Join(",", BufferFriend.getMe().FriendLists.Select(f => f.Name));
                case "Tip": ui_proptip pt = UnityEngine.Object.FindObjectOfType<ui_proptip>(); return pt == null ? "" : pt.GetComponentInChildren<UnityEngine.UI.Text>().text;
                case "MaxPlay": return msgsetMaxPlaySize.getMe().m_maxplaysize.ToString();
                case "InRoom": return (pClientMgr.getMe().m_p2pNetClient != null).ToString();
                case "Box": return Shown("ui_Prompt2") ? ui_messageBox2.getMe()._messageBox.text : "";
                case "DeathMask": return (UnityEngine.Object.FindObjectOfType<UI_PlayerDeathMask>() != null).ToString();
                case "Quit": return EngineLoop.Quit.ToString();
                case "Name": return Account.getMe().getPlayerName();
                case "Winner": return Shown("ui_shengli") ? ui_shengli.getMe()._messageBox.text : "";
                case "Weapons": return string.Join(",", WeaponMgr.getMe().m_WeaponBaseMap.Keys.OrderBy(k => k));   // of one type: Weapons:TYPE
                case "Mine":
                    player p = Singleton<pClientRoomMgr>.getMe().getMySelf();
                    return p != null ? p.m_playid.ToString() : "";
            }
            string[] kv = what.Split(':');
            player q = kv.Length > 1 && int.TryParse(kv[1], out int qid) ? Singleton<pClientRoomMgr>.getMe().getPlayer(qid) : null;
            switch (kv[0])
            {
                case "Punching": return q == null ? "" : q.m_PlayerAttack.m_CanMakeDamageNoWeapon.ToString();
                case "Find": return HostCmd.Execute("find " + kv[1]);
                case "PropTip": ui_proptip tipp = UnityEngine.Object.FindObjectOfType<ui_proptip>(); return tipp == null ? "" : tipp._text.text;
                case "Scale": return q == null ? "" : q.transform.localScale.x.ToString(System.Globalization.CultureInfo.InvariantCulture);
                case "Cooling": return q == null ? "" : (!q.m_PlayerSkill.m_canEnterActiveSkills).ToString();
                case "Dead": return q == null ? "" : q.isDead().ToString();
                case "Hp": return q == null ? "" : q.getHP().ToString();
                case "EndPos": return q == null ? "" : Math.Round(q.m_NetWorkPlayer.m_endPos.x) + "," + Math.Round(q.m_NetWorkPlayer.m_endPos.y);
                case "Afk": return PSERVER.pServerRoomMgr.getMe().getPlayer(int.Parse(kv[1])).m_isguaji.ToString();
                case "Chat":
                    ui_tipChat tip = UnityEngine.Object.FindObjectsOfType<ui_tipChat>().FirstOrDefault(t => t.m_playid == int.Parse(kv[1]));
                    return tip == null ? "" : tip.GetComponentInChildren<UnityEngine.UI.Text>().text;
                case "Text": GameObject go = GameObject.Find(kv[1]); return go == null ? "" : go.GetComponent<UnityEngine.UI.Text>().text;
                case "Sprite": GameObject im = GameObject.Find(kv[1]); return im == null || im.GetComponent<UnityEngine.UI.Image>().sprite == null ? "" : im.GetComponent<UnityEngine.UI.Image>().sprite.name;
                case "Weapons": return string.Join(",", WeaponMgr.getMe().m_WeaponBaseMap.Values.Where(w => w.m_WeaponType.ToString() == kv[1]).Select(w => w.m_uuid).OrderBy(k => k));
                case "Push": return q == null ? "" : Math.Round(q.m_PlayerRigidBodyMgr.m_AllRigidBodies.Sum(r => Math.Abs(r.velocity.x)), 2).ToString(System.Globalization.CultureInfo.InvariantCulture);
                case "WeaponAt": Vector3 wp = WeaponMgr.getMe().FindWeaponById(long.Parse(kv[1])).transform.position; return Math.Round(wp.x) + "," + Math.Round(wp.y);
                case "Crown": return q == null ? "" : q.m_CharactorNameShow.m_CharactorNameText.m_Huangguan.gameObject.activeSelf.ToString();
                case "Holds": return q == null || q.m_BehaviorControl.m_weapon == null ? "" : q.m_BehaviorControl.m_weapon.m_uuid.ToString();
                case "Ammo": return q == null || q.m_BehaviorControl.m_weapon == null ? "" : q.m_BehaviorControl.m_weapon.m_Ammo.ToString();
                case "Weapon":   // the weapon's path for a typed line: NAME#N, N counted in the order made
                    GameObject w = WeaponMgr.getMe().FindWeaponById(long.Parse(kv[1])).gameObject;
                    return w.name + "#" + (UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.gameObject.activeInHierarchy && t.name == w.name).Select(t => t.gameObject).ToList().IndexOf(w) + 1);
                case "Level": return PSERVER.pServerRoomMgr.getMe().getPlayer(int.Parse(kv[1])).m_level.ToString();
            }
            throw new ArgumentException(what);
        }
    }
}
