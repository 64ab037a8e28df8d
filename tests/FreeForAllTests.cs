extern alias servers;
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
    readonly string m_file = Application.streamingAssetsPath + CommonConstants.NetConfigFile;
    readonly string m_shipped;
    readonly List<World> m_worlds = new List<World>();
    readonly IDisposable m_servers;
    readonly Lines m_log = new Lines();
    World m_server;

    public FreeForAllTests()
    {
        m_shipped = File.ReadAllText(m_file);
        // this test's own ports (the room server's too), so that servers others run on the shipped ones do not answer
        int[] ports = FreePorts(7);
        JObject cfg = JObject.Parse(m_shipped);
        cfg["loginServerPort_daluandou"] = ports[0];
        cfg["loginServerPort_4v4"] = ports[1];
        cfg["zhongzuanPort"] = ports[2];
        cfg["masterServerPort"] = ports[3];
        cfg["pServerPort"] = ports[4];
        cfg["httpUrl"] = "http://127.0.0.1:" + ports[5] + "/shengzheweiwang/";
        cfg["loginServerUrl"] = "http://127.0.0.1:" + ports[5] + "/shengzheweiwang/api?v=1";
        cfg["serverlistconfig"] = "serverlist-ffa-tests.json";
        string www = Path.Combine(Path.GetDirectoryName(typeof(servers::Servers.StandIns).Assembly.Location), "www");
        File.WriteAllText(Path.Combine(www, "serverlist-ffa-tests.json"),
            "[{\"ServerName\":\"本机\",\"DataPath\":\"/local.json\",\"loginIP\":\"127.0.0.1\",\"loginIPV6\":\"127.0.0.1\",\"loginport\":" + ports[6] + "}]");
        File.WriteAllText(m_file, cfg.ToString());
        string config = Path.Combine(m_persistent, "net_config.json");
        File.WriteAllText(config, cfg.ToString());
        m_servers = servers::Servers.StandIns.Start(config, m_log);
    }

    public override void Dispose()
    {
        foreach (World w in Enumerable.Reverse(m_worlds)) w.Dispose();
        m_servers.Dispose();
        File.WriteAllText(m_file, m_shipped);
        CommonConstants.loadNet_Json();
        base.Dispose();
    }

    static int[] FreePorts(int n)
    {
        var ls = new TcpListener[n];
        for (int i = 0; i < n; i++) { ls[i] = new TcpListener(IPAddress.Loopback, 0); ls[i].Start(); }
        int[] ports = ls.Select(l => ((IPEndPoint)l.LocalEndpoint).Port).ToArray();
        foreach (TcpListener l in ls) l.Stop();
        return ports;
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

    // ---------------------------------------------------------------------------------------------
    // Find, join and play (B, C, D): one client direct over UDP, the other through the relay.

    // C40, C3: quick match from Home's room list; the server loads the map too and has the player's level from the login server.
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

    // B3/B4: a room created with a password takes its creator (the login server sets the room's size); entering
    // it with a wrong password shows the login server's error and joins nothing.
    [Fact]
    public void RoomWithPasswordRefusesAWrongOne()
    {
        Server();
        World a = Client(), b = Client();
        a.Call("CreateRoom", "secret", 2);
        Assert.True(Run(() => a.Str("Mine") == a.Str("Id")));
        Assert.True(Run(() => m_server.Str("MaxPlay") == "2"));
        b.Call("FindRoom", "1", "wrong");
        Assert.True(Run(() => b.Str("Box") == "密码错误"));
        Assert.Equal("False", b.Str("InRoom"));
        Assert.Equal(a.Str("Id"), m_server.Str("Players"));
    }

    // F1: the heartbeat keeps a player in the room well past its 15 s limit.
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

    // The second client comes through the relay (an IPv6 network), joins mid-round and is parked; a fall ends
    // that round with its result and the login server's reward, the next map brings both in alive and keeps them
    // past the heartbeat's limit; a position reaches the other client; a hit costs HP on both screens.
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

        // the lone player falls: the round ends, each gets the loser's reward (5 gold), the next map brings both in alive
        m_server.Call("Damage", ia, 150);
        Assert.True(Run(() => a.Str("Gold") == "105" && b.Str("Gold") == "105"), "no reward shown\n" + m_log);
        Assert.True(Run(() => a.Str("Dead:" + ib) == "False" && b.Str("Dead:" + ib) == "False" && a.Str("Dead:" + ia) == "False"
            && b.Str("Dead:" + ia) == "False" && m_server.Str("Dead:" + ib) == "False"), "no second round");

        a.Call("MoveMine", 4f, 2f);
        Assert.True(Run(() => b.Str("EndPos:" + ia) == "4,2"));

        m_server.Call("Damage", ib, 30);                          // a hit, where the host raises the collision
        Assert.True(Run(() => a.Str("Hp:" + ib) == "70" && b.Str("Hp:" + ib) == "70"));

        for (int i = 0; i < 1000; i++) Run(() => true);           // 20 s: both stay in
        Assert.Equal("", a.Str("Box") + b.Str("Box"));
        Assert.Equal(both, m_server.Str("Players"));
    }

    const string HostMap = Host.SceneTable.FightMap;

    // C39, C50: the room list shows the registered room, its players and the ping's strength (a local ping: full bars).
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

    // F5, A5, C44: leaving from the fight's settings: the room server drops the player, the login server frees his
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

    // F3, A5: a player who does nothing for 50 s is warned, and removed at 60 s.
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

    // F4, C45: going to the background marks the player away on the room server; coming back asks the login server
    // whether he is still in the room, reloads the map's state and clears the mark.
    [Fact]
    public void BackgroundMarksAwayAndComingBackRejoins()
    {
        Server();
        World a = Client();
        JoinAndSpawn(a);
        string id = a.Str("Id");
        a.Call("Pause", true);
        Assert.True(Run(() => m_server.Str("Afk:" + id) == "True"));
        a.Call("Pause", false);
        Assert.True(Run(() => m_server.Str("Afk:" + id) == "False"));
        Assert.Equal(HostMap, a.Str("Scene"));
    }

    // D14: a chat line reaches the other player as a tip over the sender.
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
        public static void CreateRoom(string mima, int size) => LoginServerMgr.getMe().createRoom("r", "", mima, size);
        public static void FindRoom(string id, string mima) => LoginServerMgr.getMe().findConnectRoom(id, mima);
        public static void Ipv6() => GetNetStyle.getMe().setIpv6(true);
        public static void Damage(int id, int hp) => Singleton<pClientRoomMgr>.getMe().getPlayer(id).m_healthHandle.PlayerSendTakeDamage(hp, null, Vector3.right, 0);
        public static void MoveMine(float x, float y) => Singleton<pClientRoomMgr>.getMe().getMySelf().transform.position = new Vector3(x, y, 0);

        public static void Chat(string text) => pClienntMsgChat.getMe().SendStrToServer(text);
        // the engine's call when the app goes to the background (true) and comes back (false)
        public static void Pause(bool paused) =>
            typeof(xj_GameManager).GetMethod("OnApplicationPause", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Singleton<xj_GameManager>.getMe(), new object[] { paused });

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
                case "MaxPlay": return msgsetMaxPlaySize.getMe().m_maxplaysize.ToString();
                case "InRoom": return (pClientMgr.getMe().m_p2pNetClient != null).ToString();
                case "Box": return Shown("ui_Prompt2") ? ui_messageBox2.getMe()._messageBox.text : "";
                case "Mine":
                    player p = Singleton<pClientRoomMgr>.getMe().getMySelf();
                    return p != null ? p.m_playid.ToString() : "";
            }
            string[] kv = what.Split(':');
            player q = kv.Length > 1 && int.TryParse(kv[1], out int qid) ? Singleton<pClientRoomMgr>.getMe().getPlayer(qid) : null;
            switch (kv[0])
            {
                case "Dead": return q == null ? "" : q.isDead().ToString();
                case "Hp": return q == null ? "" : q.getHP().ToString();
                case "EndPos": return q == null ? "" : Math.Round(q.m_NetWorkPlayer.m_endPos.x) + "," + Math.Round(q.m_NetWorkPlayer.m_endPos.y);
                case "Afk": return PSERVER.pServerRoomMgr.getMe().getPlayer(int.Parse(kv[1])).m_isguaji.ToString();
                case "Chat":
                    ui_tipChat tip = UnityEngine.Object.FindObjectsOfType<ui_tipChat>().FirstOrDefault(t => t.m_playid == int.Parse(kv[1]));
                    return tip == null ? "" : tip.GetComponentInChildren<UnityEngine.UI.Text>().text;
                case "Text": GameObject go = GameObject.Find(kv[1]); return go == null ? "" : go.GetComponent<UnityEngine.UI.Text>().text;
                case "Sprite": GameObject im = GameObject.Find(kv[1]); return im == null || im.GetComponent<UnityEngine.UI.Image>().sprite == null ? "" : im.GetComponent<UnityEngine.UI.Image>().sprite.name;
                case "Level": return PSERVER.pServerRoomMgr.getMe().getPlayer(int.Parse(kv[1])).m_level.ToString();
            }
            throw new ArgumentException(what);
        }
    }
}
