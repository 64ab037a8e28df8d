using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Lidgren.Network;
using MasterServer;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// The websocket channels as the program drives them, against a small websocket server on 127.0.0.1:
// the room server's and the 4v4 server's channels to the login server, the player channel, the relay.
public class LoginServerTests : EngineTest
{
    readonly string m_file = Application.streamingAssetsPath + CommonConstants.NetConfigFile;
    readonly string m_shipped;
    readonly bool m_wasServer = CommonConstants.isServer;
    readonly (int, int, int) m_ids = (CommonConstants.m_ServerId, CommonConstants.m_roomId, CommonConstants.ServerPort_p2p);
    readonly WsHost m_host = new WsHost();

    public LoginServerTests()
    {
        m_shipped = File.ReadAllText(m_file);
    }

    public override void Dispose()
    {
        m_host.Dispose();
        File.WriteAllText(m_file, m_shipped);
        CommonConstants.loadNet_Json();
        CommonConstants.isServer = m_wasServer;
        msgGetServerID.getMe().m_isGetServerID = false;
        _4v4._4v4LSHLogin.getMe().m_islogin = _4v4._4v4LSHLogin.getMe().m_islogining = false;
        SetStatic(typeof(_4v4._4v4LSWebsocketMgr), "g_websocketMgr", null);
        CommonConstants.m_ServerId = m_ids.Item1;
        CommonConstants.m_roomId = m_ids.Item2;
        CommonConstants.ServerPort_p2p = m_ids.Item3;
        pClientMgr.getMe().m_iszhongzuan = false;
        pClientMgr.getMe().m_p2pNetClient = null;
        clientMsgLogin.getMe().m_islogin_pclient = false;
        SetStatic(typeof(pclient.webSocketClient), "g_websocketMgr", null);
        SetStatic(typeof(websocketMgr), "g_websocketMgr", null);
        SetStatic(typeof(playerwebsocketMgr), "g_playerwebsocketMgr", null);
        SetStatic(typeof(LoginServerMgr), "_instance", null);
        SetStatic(typeof(DataMgr), "g_itemData", null);
        SetStatic(typeof(Account), "g_logMgr", null);
        base.Dispose();
    }

    // Points the settings file's key at the test server.
    void Settings(params (string key, object value)[] kv)
    {
        JObject jo = JObject.Parse(m_shipped);
        foreach (var (k, v) in kv) jo[k] = JToken.FromObject(v);
        File.WriteAllText(m_file, jo.ToString());
        CommonConstants.loadNet_Json();
    }

    // Runs frames (or step) until done holds or 20 s pass.
    static bool Until(Func<bool> done, Action step = null)
    {
        var sw = Stopwatch.StartNew();
        while (!done() && sw.ElapsedMilliseconds < 20000)
        {
            (step ?? (() => Frames(1)))();
            Thread.Sleep(5);
        }
        return done();
    }

    // Next text frame at the server whose "type" is t.
    JObject Next(Enum t)
    {
        var sw = Stopwatch.StartNew();
        while (sw.ElapsedMilliseconds < 20000)
        {
            if (!m_host.Got.TryTake(out byte[] data, 20)) { Frames(1); continue; }
            JObject jo = JObject.Parse(Encoding.UTF8.GetString(data));
            if ((int)jo["type"] == Convert.ToInt32(t)) return jo;
        }
        throw new TimeoutException("no message " + t);
    }

    // Room server: once the channel to the login server opens, it asks for its server id; the answer sets it.
    [Fact]
    public void RoomServerTakesItsIdFromTheLoginServer()
    {
        Settings(("loginServerPort_daluandou", m_host.Port));
        ServerMgr server = Singleton<ServerMgr>.getMe();
        Next(e_baseMsg.e_basemsg_GetServerID);

        m_host.Send("{\"type\":" + (int)e_baseMsg.e_basemsg_GetServerID + ",\"id\":\"12\"}");
        // stop at the id: what follows (the room's own Lidgren server, the master server) is not this test's
        Assert.True(Until(() => msgGetServerID.getMe().m_isGetServerID));
        Assert.Equal(12, server.m_ServerId);
        Assert.Equal(12, server.m_roomId);
    }

    // 4v4 server: its channel to the 4v4 management server opens from its loop and registers the server's
    // address; the answer's id becomes server and room id.
    [Fact]
    public void FourVFourServerRegistersWithTheManagementServer()
    {
        Settings(("loginServerPort_4v4", m_host.Port));
        CommonConstants.Serverip_p2p = "127.0.0.1";
        CommonConstants.ServerPort_p2p = 7100;
        Action loop = () => { Frames(1, 0.25f); _4v4._4v4LSWebsocketMgr.getMe().loop(); }; // as M4v4ServerMgr.Update
        JObject login = null;
        Assert.True(Until(() => login != null || m_host.Got.TryTake(out byte[] d, 0) && (login = JObject.Parse(Encoding.UTF8.GetString(d))) != null, loop));
        Assert.Equal((int)e_baseMsg.e_basemsg_login, (int)login["type"]);
        Assert.Equal("127.0.0.1", (string)login["ip"]);
        Assert.Equal(7100, (int)login["port"]);

        m_host.Send("{\"type\":" + (int)e_baseMsg.e_basemsg_login + ",\"id\":\"9\"}");
        Assert.True(Until(() => _4v4._4v4LSHLogin.getMe().m_islogin, loop));
        Assert.Equal(9, CommonConstants.m_ServerId);
        Assert.Equal(9, CommonConstants.m_roomId);
    }

    // Player channel: the first connect is handled in the loop; the quick login goes out with the device id
    // and its answer logs the player in; a closed connection is seen.
    [Fact]
    public void PlayerChannelLogsInAndSeesTheLoss()
    {
        playerwebsocketMgr ws = PlayerChannel();
        Assert.True(ui_GameLogin.getMe().gameObject.activeSelf);

        // what the login screen's quick-login button calls with the device id
        LoginServerMgr.getMe().loginWeixin("dev-7");
        Assert.Equal("dev-7", (string)Next(e_basePlayerMsg.e_yx_speedlogin)["devid"]);
        m_host.Send(new JObject
        {
            ["type"] = (int)e_basePlayerMsg.e_yx_speedlogin, ["playerId"] = "7", ["level"] = "3", ["exp"] = "0",
            ["name"] = "p7", ["gold"] = "250", ["loginid"] = "L7", ["chuci"] = "1", ["touxiang"] = "", ["pifudata"] = Profile(),
            ["tili"] = "20", ["buy_tili"] = "5", ["LimitTili"] = "0", ["_4v4score"] = "40"
        }.ToString());
        Assert.True(Until(() => LoginServerMgr.getMe().m_islogin));
        Assert.Equal("L7", LoginServerMgr.getMe().m_loginid);
        Assert.Equal(7, Account.getMe().getPlayId());
        Assert.Equal(250, Account.getMe().m_gold);
        Assert.Equal(25, Account.getMe().m_tili);

        m_host.Close();
        Assert.True(Until(() => !ws.m_isconnect && ui_messageBox2.getMe()._messageBox.text == "服务器连接不上，请退出游戏"));
    }

    // The player channel connected to this test's server, its first connect handled in the loop.
    playerwebsocketMgr PlayerChannel()
    {
        Singleton<netloopDontdestroy>.getMe();
        playerwebsocketMgr ws = playerwebsocketMgr.getMe();
        ws.connent("127.0.0.1", m_host.Port);
        Assert.True(Until(() => ws.isFirstConnect));
        return ws;
    }

    // Player channel: a quick login that the login server refuses shows the failure box; the player is not logged in.
    [Fact]
    public void RefusedQuickLoginShowsTheFailure()
    {
        PlayerChannel();

        LoginServerMgr.getMe().loginWeixin("dev-7");
        Next(e_basePlayerMsg.e_yx_speedlogin);
        m_host.Send(new JObject { ["type"] = (int)e_basePlayerMsg.e_yx_speedlogin, ["errormsg"] = "设备号为空" }.ToString());
        Assert.True(Until(() => ui_messageBox2.getMe() != null && ui_messageBox2.getMe()._messageBox.text == "网络连接失败！登陆失败，请检查网络！"));
        Assert.False(LoginServerMgr.getMe().m_islogin);
    }

    // Quick match (LoginServerMgr.pipei) asks the login server for a room that is not full, one with a single player first.
    [Fact]
    public void QuickMatchAsksForARoomThatIsNotFull()
    {
        PlayerChannel();
        LoginServerMgr.getMe().m_roomlists = new System.Collections.Generic.List<roomInfo>
        {
            new roomInfo { roomId = "full", playerNum = 1, maxplaysize = 1, ping = 10 },
            new roomInfo { roomId = "crowded", playerNum = 3, maxplaysize = 4, ping = 10 },
            new roomInfo { roomId = "open", playerNum = 1, maxplaysize = 4, ping = 200 },
        };
        Assert.True(LoginServerMgr.getMe().pipei());
        Assert.Equal("open", (string)Next(e_basePlayerMsg.e_pipei)["roomId"]);
    }

    const string Skin = "Prefabs/Character/DaLuanDouMode/Character0/Characterdefult1";

    // A saved profile as the login server keeps it: the default one wearing the first skin.
    static string Profile()
    {
        JObject jo = JObject.Parse(File.ReadAllText(Application.streamingAssetsPath + "/JsonData/DefultData.json"));
        jo["m_CharacterPfbPath"] = Skin;
        jo["m_Name"] = "p7";
        return jo.ToString(Newtonsoft.Json.Formatting.None);
    }

    // Relay: when the room answers no ping, the client goes through the relay at ws://…/Echo: it logs in there
    // with a binary Lidgren payload, the relay's answer is read as a Lidgren message, the room login follows
    // through the relay in a group packet and the room's answer comes back through it.
    [Fact]
    public void RoomTooSlowGoesThroughTheRelay()
    {
        Settings(("zhongzuanIp", "127.0.0.1"), ("zhongzuanPort", m_host.Port));
        CommonConstants.isServer = false;
        Account.getMe().setPlayId(7);
        DataMgr.getMe().m_Data.m_CharacterPfbPath = Skin; // a logged-in player's skin
        Singleton<netloopDontdestroy>.getMe();
        Singleton<NetWorkplayerManager>.getMe();
        var silent = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        int deadPort = ((IPEndPoint)silent.Client.LocalEndPoint).Port;
        byte[] first;
        try
        {
            pClientMgr.getMe().connectPServer("127.0.0.1", deadPort, "127.0.0.1", deadPort);
            first = Take();
        }
        finally { silent.Dispose(); }
        Assert.Equal("/Echo", m_host.Path);
        Assert.True(pClientMgr.getMe().m_iszhongzuan);
        NetIncomingMessage im = Read(first);
        Assert.Equal((short)MSCommon.DaluandouServerMessageType.client_logic_loginzz, im.ReadInt16());
        Assert.Equal(7, im.ReadInt32());
        Assert.Equal("127.0.0.1", im.ReadString());
        Assert.Equal(deadPort, im.ReadInt32());

        NetOutgoingMessage ok = Out();
        ok.Write((short)MSCommon.DaluandouServerMessageType.client_logic_loginzz);
        ok.Write(true);
        m_host.Send(ok.Data, ok.LengthBytes);
        NetIncomingMessage group = Read(Take());
        Assert.Equal((short)MSCommon.DaluandouServerMessageType.group, group.ReadInt16());
        NetIncomingMessage inner = Read(group.Read_group());
        Assert.Equal((short)MSCommon.DaluandouServerMessageType.client_logic_server_login, inner.ReadInt16());
        Assert.Equal(7, inner.ReadInt32());
        inner.ReadString();
        Assert.Equal("0_1", inner.ReadString());

        // the room's answer (as clientServerMsgLogin sends it when the room is full) comes back through the relay
        NetOutgoingMessage full = Out();
        full.Write((short)MSCommon.DaluandouServerMessageType.client_logic_server_login);
        full.Write(true);
        full.Write(false);
        m_host.Send(full.Data, full.LengthBytes);
        Assert.True(Until(() => pClientMgr.getMe().m_p2pNetClient == null));
        Assert.False(clientMsgLogin.getMe().m_islogin_pclient);
        Assert.Equal("房间已满，请重新匹配！", ui_messageBox2.getMe()._messageBox.text);
    }

    byte[] Take()
    {
        byte[] data = null;
        Assert.True(Until(() => data != null || m_host.Got.TryTake(out data, 0)));
        return data;
    }

    static NetOutgoingMessage Out() => new NetClient(new NetPeerConfiguration("t")).CreateMessage();

    static NetIncomingMessage Read(byte[] data)
    {
        NetIncomingMessage im = new NetClient(new NetPeerConfiguration("t")).CreateIncomingMessage(NetIncomingMessageType.Data, data.Length);
        im.Write(data, data.Length);
        return im;
    }

    // A websocket server for one client on 127.0.0.1 (its own handshake: HttpListener loses frames sent right
    // after the upgrade): keeps the frames it receives, sends and closes on demand.
    sealed class WsHost : IDisposable
    {
        readonly TcpListener m_tcp = new TcpListener(IPAddress.Loopback, 0);
        readonly ManualResetEventSlim m_open = new ManualResetEventSlim();
        System.Net.WebSockets.WebSocket m_ws;
        public readonly int Port;
        public string Path;
        public readonly BlockingCollection<byte[]> Got = new BlockingCollection<byte[]>();

        public WsHost()
        {
            m_tcp.Start();
            Port = ((IPEndPoint)m_tcp.LocalEndpoint).Port;
            System.Threading.Tasks.Task.Run(Run); // off the test's synchronization context
        }

        async System.Threading.Tasks.Task Run()
        {
            try
            {
                NetworkStream s = (await m_tcp.AcceptTcpClientAsync()).GetStream();
                var head = new StringBuilder();
                while (!head.ToString().EndsWith("\r\n\r\n")) head.Append((char)s.ReadByte());
                string[] lines = head.ToString().Split("\r\n");
                Path = lines[0].Split(' ')[1];
                string key = Array.Find(lines, l => l.StartsWith("Sec-WebSocket-Key:", StringComparison.OrdinalIgnoreCase)).Substring(18).Trim();
                string accept = Convert.ToBase64String(System.Security.Cryptography.SHA1.HashData(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
                byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
                s.Write(reply, 0, reply.Length);
                m_ws = System.Net.WebSockets.WebSocket.CreateFromStream(s, true, null, TimeSpan.FromSeconds(30));
                m_open.Set();
                var buf = new byte[65536];
                var msg = new MemoryStream();
                while (true)
                {
                    WebSocketReceiveResult r = await m_ws.ReceiveAsync(new ArraySegment<byte>(buf), CancellationToken.None);
                    if (r.MessageType == WebSocketMessageType.Close) break;
                    msg.Write(buf, 0, r.Count);
                    if (r.EndOfMessage) { Got.Add(msg.ToArray()); msg.SetLength(0); }
                }
            }
            catch (Exception) { }
        }

        void Wait() => Assert.True(m_open.Wait(5000));
        public void Send(string text) { Wait(); m_ws.SendAsync(Encoding.UTF8.GetBytes(text), WebSocketMessageType.Text, true, CancellationToken.None).Wait(); }
        public void Send(byte[] data, int len) { Wait(); m_ws.SendAsync(new ArraySegment<byte>(data, 0, len), WebSocketMessageType.Binary, true, CancellationToken.None).Wait(); }
        public void Close() { Wait(); m_ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None).Wait(); }

        public void Dispose()
        {
            try { m_ws?.Abort(); } catch (Exception) { }
            m_tcp.Stop();
        }
    }
}
