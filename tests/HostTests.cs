extern alias servers;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using Lidgren.Network;
using Mode4v4;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The three programs' starts through the host, against the outside servers' stand-in run in-process,
// each to its first result.
public class HostTests : EngineTest
{
    readonly IDisposable m_servers;
    readonly bool m_wasServer = CommonConstants.isServer;

    public HostTests()
    {
        Host.Host.RealTime = false;
        ResetSingletons();
        m_servers = new StandInServers(m_persistent, TextWriter.Null);
    }

    public override void Dispose()
    {
        Application.Quit();
        // the network the game opened, which the end of the process would close
        var m4v4 = UnityEngine.Object.FindObjectOfType<M4v4ServerMgr>();
        m4v4?.m_p2pNet_M4v4?.Shutdown("bye");
        EngineLoop.Reset();
        ResetSingletons();
        m_servers.Dispose();
        CommonConstants.isServer = m_wasServer;
        CommonConstants.m_ServerId = CommonConstants.m_roomId = CommonConstants.ServerPort_p2p = 0;
        base.Dispose();
    }

    // Runs the host's frames (its wait command) until done holds or 10 s pass.
    static bool Until(Func<bool> done)
    {
        var sw = Stopwatch.StartNew();
        while (!done() && sw.ElapsedMilliseconds < 10000) Assert.StartsWith("waited", Host.Host.Execute("wait 0.2"));
        return done();
    }

    [Fact]
    public void ClientShowsTheServerListAndThenTheLoginScreen()
    {
        Host.Host.Start("client");
        Host.Host.Frame();
        // before the list has come, the confirm button is not interactable, and a click does not reach it (no server to join)
        Assert.StartsWith("error:", Host.Host.Execute("click Canvas/ui_ChooseServer/m_Queding"));

        Assert.True(Until(() => Host.Host.Execute("list").Contains("dropdown Canvas/ui_ChooseServer/m_dropDownItem = 0 [0: ")));
        Assert.Equal("clicked Canvas/ui_ChooseServer/m_Queding", Host.Host.Execute("click Canvas/ui_ChooseServer/m_Queding"));
        Assert.True(Until(() => Host.Host.Execute("list").Contains("screen Canvas/ui_GameLogin")));
        Assert.DoesNotContain("ui_ChooseServer", Host.Host.Execute("list"));
    }

    // As under the engine's event system: a click reaches only a shown button, and its handler's exception is logged
    // while the program goes on.
    [Fact]
    public void ClickReachesOnlyShownButtonsAndOutlivesAThrowingHandler()
    {
        EngineLoop.ThrowOnException = false;
        var screen = new GameObject("screen");
        var ok = new GameObject("ok");
        ok.transform.SetParent(screen.transform);
        ok.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(() => throw new InvalidOperationException("handler"));
        ok.SetActive(false);
        Assert.Equal("error: nothing shown at screen/ok", Host.Host.Execute("click screen/ok"));
        ok.SetActive(true);
        Assert.Equal("clicked screen/ok", Host.Host.Execute("click screen/ok"));
    }

    // What a script reads in its Update, frame by frame
    class TouchReader : MonoBehaviour
    {
        public readonly System.Collections.Generic.List<string> seen = new System.Collections.Generic.List<string>();
        void Update() => seen.Add(string.Join(" ", Array.ConvertAll(Input.touches, t => t.fingerId + ":" + t.phase + "@" + t.position.x)));
    }

    // A finger dragged by typed commands gives the phases the sliding-screen controls read: Began, Moved, Stationary, Ended.
    [Fact]
    public void TypedFingerBeginsMovesRestsAndEnds()
    {
        var reader = new GameObject("reader").AddComponent<TouchReader>();
        Host.Host.Frame();
        reader.seen.Clear();
        Assert.StartsWith("error:", Host.Host.Execute("touch x 1 2"));
        Host.Host.Execute("touch 0 300 300");
        Host.Host.Execute("wait 0.04");
        Host.Host.Execute("touch 0 100 300");
        Host.Host.Execute("touch 1 900 300");
        Host.Host.Execute("wait 0.04");
        Host.Host.Execute("untouch 0");
        Host.Host.Execute("wait 0.04");
        Assert.Equal(new[] { "0:Began@300", "0:Stationary@300", "0:Moved@100 1:Began@900", "0:Stationary@100 1:Stationary@900",
            "0:Ended@100 1:Stationary@900", "1:Stationary@900" }, reader.seen);
    }

    [Fact]
    public void RoomServerRegistersItsRoomAndAnswersPings()
    {
        Host.Host.Start("server");

        // A server id, the Lidgren host, the master login; after its 30 s wait: login and room registration
        FieldInfo sending = typeof(MasterServer.RegRoomLoginServer).GetField("m_sending", BindingFlags.Instance | BindingFlags.NonPublic);
        Assert.True(Until(() => MasterServer.loginLoginServer.getMe().m_islogin && !(bool)sending.GetValue(MasterServer.RegRoomLoginServer.getMe())));
        Assert.True(PSERVER.masterServerLogin.getMe().m_islogin);
        Assert.Equal("ServerWaitScene", SceneManager.GetActiveScene().name);
        // the server id the login server gave is still there in the wait scene
        Assert.True(MasterServer.msgGetServerID.getMe().m_isGetServerID);
        Assert.True(Singleton<ServerMgr>.getMe().m_ServerId > 0);

        // An unconnected ping to the room's port is answered
        var client = new NetClient(new NetPeerConfiguration("chat") { AcceptIncomingConnections = false });
        client.Configuration.EnableMessageType(NetIncomingMessageType.UnconnectedData);
        client.Start();
        try
        {
            NetOutgoingMessage ping = client.CreateMessage();
            ping.Write((short)MSCommon.DaluandouServerMessageType.RequestPing);
            client.SendUnconnectedMessage(ping, new IPEndPoint(IPAddress.Loopback, CommonConstants.getpServerPort()));
            short reply = 0;
            Assert.True(Until(() =>
            {
                NetIncomingMessage m;
                while ((m = client.ReadMessage()) != null)
                    if (m.MessageType == NetIncomingMessageType.UnconnectedData) reply = m.ReadInt16();
                return reply != 0;
            }));
            Assert.Equal((short)MSCommon.DaluandouServerMessageType.ResponsePing, reply);
        }
        finally { client.Shutdown("bye"); }
    }

    [Fact]
    public void FourVFourServerLogsIntoTheMasterAndRegistersOnItsChannel()
    {
        Host.Host.Start("4v4server");

        Assert.True(Until(() => _4v4._4v4LSHLogin.getMe().m_islogin));
        Assert.True(PSERVER.masterServerLogin.getMe().m_islogin);
        // it registered the port it listens on (clients are sent there), not the room server's
        Assert.Equal(CommonConstants.getpServerM4v4Port(), CommonConstants.ServerPort_p2p);
        Assert.Equal("ServerWaitScene", SceneManager.GetActiveScene().name);
        // the same manager goes on serving after the scene change
        Assert.True(UnityEngine.Object.FindObjectOfType<M4v4ServerMgr>().m_p2pNet_M4v4.Status == NetPeerStatus.Running);
    }
}
