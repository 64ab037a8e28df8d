/*
 * Drives three client paths through their real managers: a room login left to time out, a relay's
 * refusal read by the message dispatcher, and the screen stack's check that the open screens are
 * all among a given set. The constructor takes the client offline with its own started NetClient,
 * clears the login flags and restarts the shop managers and the login clock. Dispose shuts the
 * client manager and that peer down and gives back the server flag and the profile's skin path
 * kept in the fields.
 */
using System.Reflection;
using Lidgren.Network;
using UnityEngine;
using Xunit;

// The call forms mended in the first commit's own lines, each through the job that uses it.
public class CallFormTests : EngineTest
{
    /// <summary>
    /// Field initializers run before the constructor body, so these keep the values from before the
    /// test for Dispose to give back.
    /// </summary>
    readonly bool m_isServer = CommonConstants.isServer;
    readonly NetClient m_client;
    readonly string m_pifu = DataMgr.getMe().m_Data.m_CharacterPfbPath;

    public CallFormTests()
    {
        CommonConstants.isServer = false;
        masterServer_P2PMgr.getMe().m_p2pNet = null;
        m_client = new NetClient(new NetPeerConfiguration("chat"));
        // Started, and held by the client manager as its peer: the timeout test checks this same
        // instance is there until the login gives up.
        m_client.Start();
        var mgr = pClientMgr.getMe();
        mgr.m_p2pNetClient = m_client;
        mgr.m_connectPServer = null;
        mgr.m_iszhongzuan = false;
        clientMsgLogin.getMe().m_islogin_pclient = false;
        clientMsgLogin.getMe().m_islogining = false;
        // xj_GameManager loads the shop data once per run of the game: start it afresh, as a new run would
        foreach (var t in new[] { typeof(skinMgr), typeof(IconDataMgr) })
            t.GetField(t == typeof(skinMgr) ? "g_skinMgr" : "g_IconDataMgr", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        // a room login another test left pending keeps its clock: this one starts it afresh
        typeof(clientMsgLogin).GetField("time", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(clientMsgLogin.getMe(), 0f);
    }

    public override void Dispose()
    {
        pClientMgr.getMe().shutdown(false);
        m_client.Shutdown("bye");
        CommonConstants.isServer = m_isServer;
        DataMgr.getMe().m_Data.m_CharacterPfbPath = m_pifu;
        base.Dispose();
    }

    static string MessageBoxText() => ui_messageBox2.getMe()._messageBox.text;
    static bool Connecting() => UIManager.getMe().isShow(ui_netConnecting._ReloadingRoomUIContext);

    [Fact]
    public void RoomLoginThatTimesOutShutsTheClientDown()
    {
        // a logged-in profile wears the default skin
        DataMgr.getMe().m_Data.m_CharacterPfbPath = "Prefabs/Character/DaLuanDouMode/Character0/Characterdefult1";
        Singleton<NetWorkplayerManager>.getMe();
        clientMsgLogin.getMe().login();
        Assert.True(Connecting());
        // Eleven frames of 0.25 s are 2.75 s and the client is still held; two more, 3.25 s in
        // all, and it is gone, so the login gives up between the two.
        Frames(11, 0.25f);
        Assert.Same(m_client, pClientMgr.getMe().m_p2pNetClient);
        Frames(2, 0.25f);
        Assert.Null(pClientMgr.getMe().m_p2pNetClient);
        Assert.False(clientMsgLogin.getMe().m_islogin_pclient);
        Assert.False(pClientMgr.getMe().m_uistop);
        Assert.False(Connecting());
        Assert.Equal("登录房间失败！请尝试切换wifi,或使用4G。", MessageBoxText());
    }

    [Fact]
    public void RelayRefusalReachesOnDisconnectedWithItsReason()
    {
        Singleton<xj_GameManager>.getMe().ChangeMode(GameMode.Home);
        ui_netConnecting.setString("登录房间中...");
        NetIncomingMessage msg = m_client.CreateIncomingMessage(NetIncomingMessageType.Data, 0);
        msg.Write((short)MSCommon.DaluandouServerMessageType.client_logic_loginzz);
        msg.Write(false);
        msg.Write("Connection timed out");
        // Back to the start, so the dispatcher reads the short type first, then the flag and the
        // reason.
        msg.Position = 0;
        clientMsgMgr.getMe().handle(msg);
        Assert.Equal("房间已满。请重试！", MessageBoxText());
        Assert.False(Connecting());
    }

    [Fact]
    public void FixedTypesHoldWhenEveryOpenScreenIsAmongTheGivenOnes()
    {
        ui_messageBox2.ShowOrHide(true);
        ui_netConnecting.ShowOrHide(true);
        var cm = ContextManager.getMe();
        BaseContext box = ui_messageBox2._ReloadingRoomUIContext, conn = ui_netConnecting._ReloadingRoomUIContext, main = ui_MainScene._ReloadingRoomUIContext;
        // True while every open screen (the box and the connecting screen) is among those given; a
        // given screen that is not open, as main here, does not matter.
        Assert.True(cm.getFixedTypes(box, conn));
        Assert.True(cm.getFixedTypes(main, box, conn));
        // The connecting screen is open but not given, so false; once it closes the same pair
        // holds.
        Assert.False(cm.getFixedTypes(main, box));
        ui_netConnecting.ShowOrHide(false);
        Assert.True(cm.getFixedTypes(main, box));
    }
}
