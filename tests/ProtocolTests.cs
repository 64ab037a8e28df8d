using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.Threading;
using _4v4;
using Lidgren.Network;
using MasterServer;
using Mode4v4;
using MSCommon;
using PSERVER;
using Xunit;

// The message protocols: JSON replies through the login-server channels' managers, Lidgren group packets
// from a client's send loop to the room server's receiver, and the unconnected ping.
public class ProtocolTests : EngineTest
{
    const int Id = 7;
    readonly bool m_wasServer = CommonConstants.isServer;
    readonly int m_oldPlayId = Account.getMe().getPlayId();
    readonly int m_oldGold = Account.getMe().m_gold;
    readonly int m_oldServerId = CommonConstants.m_ServerId, m_oldRoomId = CommonConstants.m_roomId;
    readonly List<NetPeer> m_peers = new List<NetPeer>();

    public ProtocolTests()
    {
        Account.getMe().setPlayId(Id);
        ClientQueue().Clear();
    }

    public override void Dispose()
    {
        foreach (NetPeer p in m_peers) p.Shutdown("bye");
        CommonConstants.isServer = m_wasServer;
        CommonConstants.m_ServerId = m_oldServerId;
        CommonConstants.m_roomId = m_oldRoomId;
        Account.getMe().setPlayId(m_oldPlayId);
        Account.getMe().m_gold = m_oldGold;
        ui_4v4pipeiMgr.m_roominfo = null;
        _4v4LSHLogin.getMe().m_islogin = false;
        msgsetMaxPlaySize.getMe().m_maxplaysize = 8;
        pClientMgr.getMe().m_p2pNetClient = null;
        pClientMgr.getMe().m_connectPServer = null;
        masterServer_P2PMgr.getMe().m_p2pNet = null;
        Singleton<M4v4ServerMgr>.getMe().m_p2pNet_M4v4 = null;
        pServerRoomMgr.getMe().m_roomplayerMap.Clear();
        M4v4ServerRoomMgr.reset();
        p2pPing.getMe().reset();
        ClientQueue().Clear();
        base.Dispose();
    }

    static Queue<NetOutgoingMessage> ClientQueue()
    {
        FieldInfo f = typeof(clientMsgMgr).GetField("m_NetOutgoingMessageQueue", BindingFlags.NonPublic | BindingFlags.Instance);
        return (Queue<NetOutgoingMessage>)f.GetValue(clientMsgMgr.getMe());
    }

    T Peer<T>(T p) where T : NetPeer
    {
        m_peers.Add(p);
        p.Start();
        return p;
    }

    static NetPeerConfiguration Loopback()
    {
        var c = new NetPeerConfiguration("chat") { LocalAddress = IPAddress.Loopback, Port = 0 };
        c.EnableMessageType(NetIncomingMessageType.UnconnectedData);
        return c;
    }

    // Runs step until done holds or 20 s pass.
    static bool Until(Func<bool> done, Action step)
    {
        var sw = Stopwatch.StartNew();
        while (!done() && sw.ElapsedMilliseconds < 20000)
        {
            step();
            Thread.Sleep(5);
        }
        return done();
    }

    static string Json(Enum type, string rest) => "{\"type\":" + Convert.ToInt32(type) + "," + rest + "}";

    // Player channel: replies reach their handlers by type, isInRoom and addGold among them.
    [Fact]
    public void PlayerChannelRepliesReachTheirHandlers()
    {
        pClientMgr.getMe().m_p2pNetClient = new NetClient(new NetPeerConfiguration("test"));
        playermsgMgr.getMe().handle(Json(e_basePlayerMsg.e_isInRoom, "\"have\":\"1\""));
        // back from the background and still in the room: the client asks the room for its map
        Assert.Contains(ClientQueue(), m => BitConverter.ToInt16(m.Data, 0) == (short)DaluandouServerMessageType.client_logic_server_getMapInfo);

        playermsgMgr.getMe().handle(Json(e_basePlayerMsg.e_basemsg_addgold, "\"gold\":\"1234\""));
        Assert.Equal(1234, Account.getMe().m_gold);

        playermsgMgr.getMe().handle(Json(e_basePlayerMsg.e_4v4roominfo, "\"data\":{\"id\":\"3\",\"fangzhu\":\"9\"}"));
        Assert.Equal("9", ui_4v4pipeiMgr.m_roominfo.fangzhu);
    }

    // Room-server channel: the login server sets the room's size, kept within 2..8.
    [Fact]
    public void RoomServerChannelSetsMaxPlaySize()
    {
        msgMgr.getMe().handle(Json(e_baseMsg.e_basemsg_maxplaysize, "\"maxplaysize\":5"));
        Assert.Equal(5, msgsetMaxPlaySize.getMe().m_maxplaysize);
        msgMgr.getMe().handle(Json(e_baseMsg.e_basemsg_maxplaysize, "\"maxplaysize\":20"));
        Assert.Equal(8, msgsetMaxPlaySize.getMe().m_maxplaysize);
    }

    // Free-for-all: the client's heartbeat goes out in a group packet [999][inner…] over a real connection;
    // the room server's receive loop passes it by the master-server handlers to the heartbeat handler.
    [Fact]
    public void FreeForAllGroupPacketReachesTheRoomServer()
    {
        CommonConstants.isServer = false;
        NetServer server = Peer(new NetServer(Loopback()));
        masterServer_P2PMgr.getMe().m_p2pNet = server;
        var roomPlayer = new pServerRoomPlayer { m_playid = Id, m_heartTime = 5 };
        pServerRoomMgr.getMe().m_roomplayerMap.Add(Id, roomPlayer);

        NetClient client = Peer(new NetClient(new NetPeerConfiguration("chat")));
        pClientMgr.getMe().m_p2pNetClient = client;
        pClientMgr.getMe().m_connectPServer = client.Connect(new IPEndPoint(IPAddress.Loopback, server.Port));
        // the client's status shows once its status message is read (pClientMgr.loop's part, whose login is not wanted here)
        Assert.True(Until(() => client.ConnectionStatus == NetConnectionStatus.Connected, () => { ThreadNet.Net_Func(); while (client.ReadMessage() != null) { } }));

        pClientMsgHeart.getMe().SendHeartMsgToPserver();
        clientMsgMgr.getMe().loop_SendMsg();
        Assert.True(Until(() => roomPlayer.m_heartTime == 0, ThreadNet.Net_Func));
    }

    // 4v4: the team choice goes out in a group packet with header 0 and sets the room player's team.
    [Fact]
    public void FourVFourGroupPacketSetsTheTeam()
    {
        CommonConstants.isServer = true;
        Singleton<M4v4ServerMgr>.getMe().m_p2pNet_M4v4 = new NetServer(new NetPeerConfiguration("test"));
        var roomPlayer = new M4v4ServerRoomPlayer { m_playid = Id };
        M4v4ServerRoomMgr.getMe().m_roomplayerMap.Add(Id, roomPlayer);

        M4v4ClientMsgSetTeam.getMe().Send(Id, ETeam.蓝队);
        p4v4ClientMsgMgr.getMe().loop_SendMsg();
        Assert.Equal(ETeam.蓝队, roomPlayer.m_team);
    }

    // Ping: the 4v4 server answers an unconnected 1021 and p2pPing takes the answer (a lost answer
    // would end the ping only by its 500 ms timeout).
    [Fact]
    public void PingIsAnsweredByTheFourVFourServer()
    {
        NetServer server = Peer(new NetServer(Loopback()));
        Singleton<M4v4ServerMgr>.getMe().m_p2pNet_M4v4 = server;
        long result = -1;
        p2pPing.getMe().ping("127.0.0.1", server.Port, n => result = n, false);
        Assert.True(Until(() => result >= 0, () => { M4v4ServerMgr.Net_Func(); p2pPing.getMe().loop(); }));
        Assert.InRange(result, 0, 499);
    }

    // A coordinate past 327.67 is sent as the nearest short (clamped), not wrapped to the other sign.
    [Fact]
    public void FarCoordinatesAreClampedNotWrapped()
    {
        Assert.Equal(short.MaxValue, basePClientMsg.FloatToInt16(400f));
        Assert.Equal(short.MinValue, basePClientMsg.FloatToInt16(-400f));
        Assert.Equal(short.MaxValue, base4v4ClientMsg.FloatToInt16(400f));
        Assert.Equal(short.MinValue, base4v4ClientMsg.FloatToInt16(-400f));
        Assert.Equal(123, base4v4ClientMsg.FloatToInt16(1.234f));
    }
}
