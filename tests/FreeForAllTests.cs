using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Reflection;
using System.Runtime.Loader;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Lidgren.Network;
using MasterServer;
using MSCommon;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// Free-for-all: the room server and the clients as separate programs in one process, each in its own load
// context (its own statics, engine and sockets), joined as they are outside: Lidgren over 127.0.0.1, the
// login server's websocket channels, the master server and the relay as small stand-ins in the test.
public class FreeForAllTests : EngineTest
{
    const string Map = "FightMap1";
    readonly string m_file = Application.streamingAssetsPath + CommonConstants.NetConfigFile;
    readonly string m_shipped;
    readonly List<IDisposable> m_own = new List<IDisposable>();
    readonly Login m_login = new Login();
    readonly Master m_master = new Master();
    readonly Relay m_relay = new Relay();
    World m_server;

    public FreeForAllTests()
    {
        m_shipped = File.ReadAllText(m_file);
        JObject jo = JObject.Parse(m_shipped);
        jo["loginServerPort_daluandou"] = m_login.RoomChannel.Port;
        jo["masterServerPort"] = m_master.Port;
        jo["zhongzuanPort"] = m_relay.Host.Port;
        File.WriteAllText(m_file, jo.ToString());
        m_own.Add(m_login);
        m_own.Add(m_master);
        m_own.Add(m_relay);
    }

    public override void Dispose()
    {
        foreach (IDisposable d in Enumerable.Reverse(m_own)) d.Dispose();
        File.WriteAllText(m_file, m_shipped);
        CommonConstants.loadNet_Json();
        base.Dispose();
    }

    World NewWorld()
    {
        var w = new World();
        m_own.Add(w);
        return w;
    }

    // Frames every program (once at least) until done holds (10 s at most).
    bool Run(Func<bool> done, float dt = 0.02f)
    {
        var sw = Stopwatch.StartNew();
        do
        {
            foreach (World w in m_own.OfType<World>()) w.Call("Tick", dt);
            Thread.Sleep(1);
        }
        while (!done() && sw.ElapsedMilliseconds < 10000);
        return done();
    }

    // The room server booted and registered: id from the login server, master login, room registered.
    World Server()
    {
        m_server = NewWorld();
        m_server.Call("StartServer", Map);
        Assert.True(Run(() => m_login.Room != null, 0.5f), "room not registered");
        return m_server;
    }

    // A client logged into the login server as id.
    World Client(int id)
    {
        World c = NewWorld();
        c.Call("StartClient", id, m_login.PlayerChannel.Port);
        Assert.True(Run(() => (bool)c.Call("PlayerChannelOpen")));
        return c;
    }

    // Client c quick-matched into the room and standing in the map.
    void JoinAndSpawn(World c, int id)
    {
        c.Call("QuickMatch");
        Assert.True(Run(() => c.Str("Mine") == id.ToString()), "no own avatar for " + id + " in " + c.Str("Scene"));
    }

    // ---------------------------------------------------------------------------------------------
    // Room server (R)

    [Fact]
    public void RoomServerBootsAndRegistersItsRoom()
    {
        Server();
        Assert.Equal("12", m_login.Room["roomid"].ToString());
        Assert.Equal("12", (string)m_login.ServerLogin["id"]);
        Assert.Equal("127.0.0.1", (string)m_login.ServerLogin["ip"]);
        Assert.Equal(m_server.Str("Port"), (string)m_login.ServerLogin["port"]);
        Assert.True(Run(() => m_server.Str("Scene") == "ServerWaitScene"));
    }

    [Fact]
    public void RoomServerAnswersPings()
    {
        Server();
        World c = Client(1);
        c.Call("Ping", int.Parse(m_server.Str("Port")));
        Assert.True(Run(() => c.Str("PingResult") != ""));
        Assert.InRange(long.Parse(c.Str("PingResult")), 0, 499);
    }

    // ---------------------------------------------------------------------------------------------
    // Find, join and play (B, C, D): one client direct over UDP, the other through the relay.

    [Fact]
    public void TwoClientsQuickMatchAndSeeEachOtherSpawn()
    {
        Server();
        World a = Client(1);
        JoinAndSpawn(a, 1);
        Assert.Equal(Map, a.Str("Scene"));
        Assert.Equal(Map, m_server.Str("Scene"));   // the server loaded the map too
        Assert.Contains(m_login.FromRoom, j => (int)j["type"] == (int)e_baseMsg.e_basemsg_AddPlayer && (int)j["playid"] == 1);
    }

    // B3/B4: a room created with a password takes its creator (the login server sets the room's size); entering
    // it with a wrong password shows the login server's error and joins nothing.
    [Fact]
    public void RoomWithPasswordRefusesAWrongOne()
    {
        Server();
        World a = Client(1), b = Client(2);
        a.Call("CreateRoom", "secret", 2);
        Assert.True(Run(() => a.Str("Mine") == "1"));
        Assert.True(Run(() => m_server.Str("MaxPlay") == "2"));
        b.Call("FindRoom", "12", "wrong");
        Assert.True(Run(() => b.Str("Box") == "密码错误"));
        Assert.Equal("False", b.Str("InRoom"));
        Assert.Equal("1", m_server.Str("Players"));
    }

    // F1: the heartbeat keeps a player in the room well past its 15 s limit.
    [Fact]
    public void HeartbeatKeepsThePlayerInTheRoom()
    {
        Server();
        World a = Client(1);
        JoinAndSpawn(a, 1);
        for (int i = 0; i < 1000; i++) Run(() => true);
        Assert.Equal("", a.Str("Box"));
        Assert.Equal("1", m_server.Str("Players"));
    }

    // The second client comes through the relay (an IPv6 network), joins mid-round and is parked; a fall ends
    // that round with its result and reward, the next map brings both in alive; a position reaches the other
    // client; a hit costs HP on both screens.
    [Fact]
    public void TwoPlayersPlayARoundThroughTheRoomServer()
    {
        Server();
        World a = Client(1), b = Client(2);
        JoinAndSpawn(a, 1);
        b.Call("Ipv6");
        JoinAndSpawn(b, 2);
        Assert.True(b.Str("Relayed") == "True");
        Assert.True(Run(() => a.Str("Players") == "1,2" && b.Str("Players") == "1,2"));
        Assert.Equal("True", b.Str("Dead:2"));                  // joined mid-round: a spectator
        Assert.Contains(m_login.FromRoom, j => (int)j["type"] == (int)e_baseMsg.e_basemsg_AddPlayer && (string)j["roomid"] == "12");

        // the lone player falls: the round ends and the next map brings both in alive
        m_server.Call("Damage", 1, 150);
        Assert.True(Run(() => a.Str("Gold") == "101" && b.Str("Gold") == "101"), "no reward shown");
        Assert.True(Run(() => a.Str("Dead:2") == "False" && b.Str("Dead:2") == "False" && a.Str("Dead:1") == "False"
            && b.Str("Dead:1") == "False" && m_server.Str("Dead:2") == "False"), "no second round");

        a.Call("MoveMine", 4f, 2f);
        Assert.True(Run(() => b.Str("EndPos:1") == "4,2"));

        m_server.Call("Damage", 2, 30);                          // a hit, where the host raises the collision
        Assert.True(Run(() => a.Str("Hp:2") == "70" && b.Str("Hp:2") == "70"));

    }

    // ---------------------------------------------------------------------------------------------
    // A World: one program in its own load context.
    sealed class World : IDisposable
    {
        readonly Ctx m_ctx = new Ctx();
        readonly Type m_side;
        public World()
        {
            m_side = m_ctx.LoadFromAssemblyName(new AssemblyName("tests")).GetType(typeof(Side).FullName);
        }
        public object Call(string name, params object[] args)
        {
            try { return m_side.GetMethod(name, BindingFlags.Static | BindingFlags.Public).Invoke(null, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }
        public string Str(string what) => (string)Call("Get", what);
        public void Dispose()
        {
            try { Call("Stop"); } catch (Exception) { }
            m_ctx.Unload();
        }

        sealed class Ctx : AssemblyLoadContext
        {
            static readonly string[] Own = { "tests", "Assembly-CSharp", "stubs", "Lidgren.Network", "LitJSON", "Newtonsoft.Json" };
            public Ctx() : base(true) { }
            protected override Assembly Load(AssemblyName n) =>
                Array.IndexOf(Own, n.Name) >= 0 ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, n.Name + ".dll")) : null;
        }
    }

    // What runs inside a world: the program's start (the scene objects its first scene holds) and looks at its state.
    public static class Side
    {
        const string Skin = "Prefabs/Character/DaLuanDouMode/Character0/Characterdefult1";
        static string s_ping = "";

        // What the host's scene table puts in a fight map when it loads (scenes themselves are not written).
        static void SceneTable(UnityEngine.SceneManagement.Scene s, UnityEngine.SceneManagement.LoadSceneMode m)
        {
            if (s.name != FightMap) return;
            var cam = new GameObject("Main Camera") { tag = "MainCamera" };
            cam.AddComponent<Camera>();
        }

        const string FightMap = "FightMap1";

        static void Start()
        {
            EngineLoop.ThrowOnException = true;
            UnityEngine.SceneManagement.SceneManager.sceneLoaded += SceneTable;
        }

        public static void StartServer(string map)
        {
            Start();
            CommonConstants.loadNet_Json();
            var series = new SceneSeriesClass();
            series.m_SceneSeriesInfo.IsUseSceneSeries = true;
            series.m_SceneInfoList.Add(new SceneInfo { SceneName = map, IsUseScene = true });
            Singleton<MapManager>.getMe().m_SceneSeries.Add(series);
            Singleton<ServerMgr>.getMe();
            Singleton<netloopDontdestroy>.getMe();
            Singleton<NetWorkplayerManager>.getMe();
            Singleton<pClientRoomMgr>.getMe();
        }

        public static void StartClient(int id, int playerPort)
        {
            Start();
            CommonConstants.loadNet_Json();
            CommonConstants.isServer = false;
            Account.getMe().setPlayId(id);
            Account.getMe()._PlayerName = "p" + id;
            Account.getMe().m_tili = 20; // as the login gave it
            DataMgr.getMe().m_Data.m_CharacterPfbPath = Skin;
            LoginServerMgr.getMe().m_loginid = "L" + id;
            Singleton<netloopDontdestroy>.getMe();
            Singleton<NetWorkplayerManager>.getMe();
            Singleton<pClientRoomMgr>.getMe();
            playerwebsocketMgr.getMe().connent("127.0.0.1", playerPort);
        }

        public static void Stop()
        {
            if (masterServer_P2PMgr.getMe().m_p2pNet != null) masterServer_P2PMgr.getMe().m_p2pNet.Shutdown("bye");
            if (pClientMgr.getMe().m_p2pNetClient != null) pClientMgr.getMe().m_p2pNetClient.Shutdown("bye");
            playerwebsocketMgr.getMe().shutdown();
            pclient.webSocketClient.getMe().shutdown();
            EngineLoop.Reset();
        }

        public static void Tick(float dt) => EngineLoop.Tick(dt);
        public static bool PlayerChannelOpen() => playerwebsocketMgr.getMe().m_isconnect;
        public static void Ping(int port) => p2pPing.getMe().ping("127.0.0.1", port, n => s_ping = n.ToString(), false);
        public static void QuickMatch() => LoginServerMgr.getMe().pipei();
        public static void CreateRoom(string mima, int size) => LoginServerMgr.getMe().createRoom("r", "", mima, size);
        public static void FindRoom(string id, string mima) => LoginServerMgr.getMe().findConnectRoom(id, mima);
        public static void Ipv6() => GetNetStyle.getMe().setIpv6(true);
        public static void Damage(int id, int hp) => Singleton<pClientRoomMgr>.getMe().getPlayer(id).m_healthHandle.PlayerSendTakeDamage(hp, null, Vector3.right, 0);
        public static void MoveMine(float x, float y) => Singleton<pClientRoomMgr>.getMe().getMySelf().transform.position = new Vector3(x, y, 0);

        public static string Get(string what)
        {
            switch (what)
            {
                case "Port": return CommonConstants.getpServerPort().ToString();
                case "Scene": return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
                case "PingResult": return s_ping;
                case "Relayed": return pClientMgr.getMe().m_iszhongzuan.ToString();
                case "Players": return string.Join(",", Enumerable.Range(0, Singleton<pClientRoomMgr>.getMe().m_roomplayerMap.Count).Select(i => Singleton<pClientRoomMgr>.getMe().m_roomplayerMap.getKeyByIndex(i)).OrderBy(k => k));
                case "Winner": return ui_shengli.getMe() != null ? ui_shengli.getMe()._messageBox.text : "";
                case "Gold": return Account.getMe().m_gold.ToString();
                case "MaxPlay": return msgsetMaxPlaySize.getMe().m_maxplaysize.ToString();
                case "InRoom": return (pClientMgr.getMe().m_p2pNetClient != null).ToString();
                case "Box": return ui_messageBox2.getMe()._messageBox.text;
                case "Mine":
                    player p = Singleton<pClientRoomMgr>.getMe().getMySelf();
                    return p != null ? p.m_playid.ToString() : "";
            }
            string[] kv = what.Split(':');
            player q = kv.Length > 1 ? Singleton<pClientRoomMgr>.getMe().getPlayer(int.Parse(kv[1])) : null;
            switch (kv[0])
            {
                case "Dead": return q == null ? "" : q.isDead().ToString();
                case "Hp": return q == null ? "" : q.getHP().ToString();
                case "EndPos": return q == null ? "" : Mathf.Round(q.m_NetWorkPlayer.m_endPos.x) + "," + Mathf.Round(q.m_NetWorkPlayer.m_endPos.y);
            }
            throw new ArgumentException(what);
        }
    }

    // ---------------------------------------------------------------------------------------------
    // Stand-ins for the outside servers.

    // The login server: its room-server channel and its player channel, replies worked out from what it stored.
    sealed class Login : IDisposable
    {
        public readonly Ws RoomChannel, PlayerChannel;
        public JObject ServerLogin, Room;
        public string Mima = "";
        public int RoomPort;
        public readonly ConcurrentQueue<JObject> FromRoom = new ConcurrentQueue<JObject>(), FromPlayers = new ConcurrentQueue<JObject>();
        Ws.Conn m_room;

        public Login()
        {
            RoomChannel = new Ws(OnRoom);
            PlayerChannel = new Ws(OnPlayer);
        }

        static string Reply(Enum type, JObject jo) { jo["type"] = Convert.ToInt32(type); return jo.ToString(); }

        void OnRoom(Ws.Conn c, string text)
        {
            m_room = c;
            JObject jo = JObject.Parse(text);
            FromRoom.Enqueue(jo);
            switch ((e_baseMsg)(int)jo["type"])
            {
                case e_baseMsg.e_basemsg_GetServerID: c.Send(Reply(e_baseMsg.e_basemsg_GetServerID, new JObject { ["id"] = "12" })); break;
                case e_baseMsg.e_basemsg_login:
                    ServerLogin = jo;
                    RoomPort = (int)jo["port"];
                    c.Send(Reply(e_baseMsg.e_basemsg_login, new JObject { ["data"] = "success" }));
                    break;
                case e_baseMsg.e_basemsg_regRoom:
                    c.Send(Reply(e_baseMsg.e_basemsg_regRoom, new JObject { ["roomid"] = jo["roomid"] }));
                    Room = jo;
                    break;
                case e_baseMsg.e_basemsg_AddPlayer:
                    c.Send(Reply(e_baseMsg.e_basemsg_AddPlayer, new JObject { ["playid"] = jo["playid"], ["level"] = "3", ["exp"] = "20", ["gold"] = "100" }));
                    break;
                case e_baseMsg.e_basemsg_FightReward:
                    bool win = (bool)jo["iswin"];
                    c.Send(Reply(e_baseMsg.e_basemsg_FightReward, new JObject { ["playerid"] = jo["playid"], ["level"] = "3", ["curexp"] = win ? "24" : "21",
                        ["gold"] = win ? "104" : "101", ["addgold"] = win ? "4" : "1", ["addexp"] = win ? "4" : "1" }));
                    break;
                case e_baseMsg.e_basemsg_unRegroom: c.Send(Reply(e_baseMsg.e_basemsg_unRegroom, new JObject { ["data"] = "ok" })); break;
            }
        }

        // A push to the room server.
        public void PushToRoom(Enum type, JObject jo) => m_room.Send(Reply(type, jo));

        JObject RoomAnswer() => new JObject { ["roomid"] = Room["roomid"], ["MasterServerIp"] = "127.0.0.1", ["MasterServerPort"] = RoomPort.ToString() };

        void OnPlayer(Ws.Conn c, string text)
        {
            JObject jo = JObject.Parse(text);
            FromPlayers.Enqueue(jo);
            switch ((e_basePlayerMsg)(int)jo["type"])
            {
                case e_basePlayerMsg.e_getroomlist:
                    c.Send(Reply(e_basePlayerMsg.e_getroomlist, new JObject { ["data"] = new JObject { [Room["roomid"].ToString()] = new JObject {
                        ["name"] = "r", ["roomid"] = Room["roomid"], ["playerSize"] = "1", ["touxiang"] = "", ["MasterIp"] = "127.0.0.1",
                        ["MasterPort"] = RoomPort.ToString(), ["maxplaysize"] = "8" } } }));
                    break;
                case e_basePlayerMsg.e_pipei: c.Send(Reply(e_basePlayerMsg.e_pipei, RoomAnswer())); break;
                case e_basePlayerMsg.e_createRoom:
                    Mima = (string)jo["mima"] ?? "";
                    PushToRoom(e_baseMsg.e_basemsg_maxplaysize, new JObject { ["maxplaysize"] = jo["maxplaysize"] });
                    c.Send(Reply(e_basePlayerMsg.e_createRoom, RoomAnswer()));
                    break;
                case e_basePlayerMsg.e_findRoom:
                    if ((string)jo["mima"] != Mima) { c.Send(Reply(e_basePlayerMsg.e_findRoom, new JObject { ["errormsg"] = "密码错误" })); break; }
                    c.Send(Reply(e_basePlayerMsg.e_findRoom, new JObject { ["roomname"] = "r", ["roomid"] = Room["roomid"], ["MasterIp"] = "127.0.0.1",
                        ["MasterPort"] = RoomPort.ToString(), ["playsize"] = "1", ["touxiang"] = "" }));
                    break;
            }
        }

        public void Dispose()
        {
            RoomChannel.Dispose();
            PlayerChannel.Dispose();
        }
    }

    // The master server: answers a room server's login with its address.
    sealed class Master : IDisposable
    {
        readonly NetServer m_net;
        readonly Thread m_thread;
        volatile bool m_stop;
        public int Port => m_net.Port;

        public Master()
        {
            m_net = new NetServer(new NetPeerConfiguration("chat") { LocalAddress = IPAddress.Loopback, Port = 0 });
            m_net.Start();
            m_thread = new Thread(Loop) { IsBackground = true };
            m_thread.Start();
        }

        void Loop()
        {
            while (!m_stop)
            {
                NetIncomingMessage m = m_net.WaitMessage(50);
                if (m == null || m.MessageType != NetIncomingMessageType.Data) continue;
                if (m.ReadInt16() != (short)DaluandouServerMessageType.login_masterserver) continue;
                m.ReadInt32();
                m.ReadIPEndPoint();
                var ep = new IPEndPoint(IPAddress.Loopback, m.SenderEndPoint.Port);
                NetOutgoingMessage r = m_net.CreateMessage();
                r.Write((short)DaluandouServerMessageType.login_masterserver);
                r.Write(ep);
                r.Write(m.SenderEndPoint);
                m_net.SendMessage(r, m.SenderConnection, NetDeliveryMethod.ReliableOrdered);
            }
        }

        public void Dispose()
        {
            m_stop = true;
            m_thread.Join();
            m_net.Shutdown("bye");
        }
    }

    // The relay: per websocket client, a Lidgren connection to the room named in its first frame; frames pass both ways.
    sealed class Relay : IDisposable
    {
        public readonly Ws Host;
        readonly List<NetClient> m_nets = new List<NetClient>();
        public Relay() { Host = new Ws(null, OnBinary); }

        void OnBinary(Ws.Conn c, byte[] data)
        {
            NetClient net = (NetClient)c.Tag;
            if (net == null)
            {
                var im = new NetClient(new NetPeerConfiguration("t")).CreateIncomingMessage(NetIncomingMessageType.Data, data.Length);
                im.Write(data, data.Length);
                im.ReadInt16();
                im.ReadInt32();
                string ip = im.ReadString();
                int port = im.ReadInt32();
                net = new NetClient(new NetPeerConfiguration("chat"));
                lock (m_nets) m_nets.Add(net);
                net.Start();
                c.Tag = net;
                net.Connect(ip, port);
                new Thread(() => Pump(c, net)) { IsBackground = true }.Start();
                return;
            }
            NetOutgoingMessage om = net.CreateMessage();
            om.Write(data);
            net.SendMessage(om, NetDeliveryMethod.ReliableOrdered);
        }

        static void Pump(Ws.Conn c, NetClient net)
        {
            while (net.Status == NetPeerStatus.Running || net.Status == NetPeerStatus.Starting)
            {
                NetIncomingMessage m = net.WaitMessage(50);
                if (m == null) continue;
                if (m.MessageType == NetIncomingMessageType.StatusChanged)
                {
                    var s = (NetConnectionStatus)m.ReadByte();
                    if (s == NetConnectionStatus.Connected)
                    {
                        NetOutgoingMessage ok = net.CreateMessage();
                        ok.Write((short)-10001);
                        ok.Write(true);
                        c.Send(ok.Data, ok.LengthBytes);
                    }
                    if (s == NetConnectionStatus.Disconnected) { c.Close(); return; }
                }
                else if (m.MessageType == NetIncomingMessageType.Data) c.Send(m.Data, m.LengthBytes);
            }
        }

        public void Dispose()
        {
            lock (m_nets) foreach (NetClient n in m_nets) n.Shutdown("bye");
            Host.Dispose();
        }
    }

    // A websocket server on 127.0.0.1 for any number of clients; text and binary frames go to the handlers.
    sealed class Ws : IDisposable
    {
        public sealed class Conn
        {
            public System.Net.WebSockets.WebSocket Socket;
            public object Tag;
            readonly object m_lock = new object();
            public void Send(string text) => Send(Encoding.UTF8.GetBytes(text), -1, WebSocketMessageType.Text);
            public void Send(byte[] data, int len) => Send(data, len, WebSocketMessageType.Binary);
            void Send(byte[] data, int len, WebSocketMessageType t)
            {
                try { lock (m_lock) Socket.SendAsync(new ArraySegment<byte>(data, 0, len < 0 ? data.Length : len), t, true, CancellationToken.None).Wait(); }
                catch (Exception) { }
            }
            public void Close()
            {
                try { lock (m_lock) Socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None).Wait(); } catch (Exception) { }
            }
        }

        readonly TcpListener m_tcp = new TcpListener(IPAddress.Loopback, 0);
        readonly Action<Conn, string> m_onText;
        readonly Action<Conn, byte[]> m_onBinary;
        public readonly List<Conn> Conns = new List<Conn>();
        public readonly int Port;

        public Ws(Action<Conn, string> onText, Action<Conn, byte[]> onBinary = null)
        {
            m_onText = onText;
            m_onBinary = onBinary;
            m_tcp.Start();
            Port = ((IPEndPoint)m_tcp.LocalEndpoint).Port;
            Task.Run(Accept);
        }

        async Task Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient t = await m_tcp.AcceptTcpClientAsync();
                    _ = Task.Run(() => Serve(t));
                }
            }
            catch (Exception) { }
        }

        async Task Serve(TcpClient t)
        {
            var c = new Conn();
            try
            {
                NetworkStream s = t.GetStream();
                var head = new StringBuilder();
                while (!head.ToString().EndsWith("\r\n\r\n")) head.Append((char)s.ReadByte());
                string key = Array.Find(head.ToString().Split("\r\n"), l => l.StartsWith("Sec-WebSocket-Key:", StringComparison.OrdinalIgnoreCase)).Substring(18).Trim();
                string accept = Convert.ToBase64String(System.Security.Cryptography.SHA1.HashData(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
                byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
                s.Write(reply, 0, reply.Length);
                c.Socket = System.Net.WebSockets.WebSocket.CreateFromStream(s, true, null, TimeSpan.FromSeconds(30));
                lock (Conns) Conns.Add(c);
                var buf = new byte[65536];
                var msg = new MemoryStream();
                while (true)
                {
                    WebSocketReceiveResult r = await c.Socket.ReceiveAsync(new ArraySegment<byte>(buf), CancellationToken.None);
                    if (r.MessageType == WebSocketMessageType.Close) break;
                    msg.Write(buf, 0, r.Count);
                    if (!r.EndOfMessage) continue;
                    if (r.MessageType == WebSocketMessageType.Text) m_onText?.Invoke(c, Encoding.UTF8.GetString(msg.ToArray()));
                    else m_onBinary?.Invoke(c, msg.ToArray());
                    msg.SetLength(0);
                }
            }
            catch (Exception) { }
        }

        public void Dispose()
        {
            m_tcp.Stop();
            lock (Conns) foreach (Conn c in Conns) try { c.Socket.Abort(); } catch (Exception) { }
        }
    }
}
