using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Lidgren.Network;
using Newtonsoft.Json.Linq;
using PSERVER;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The base library's rules, through the game's own users: gameMap order, timers, settings from the file, screens after a scene change.
public class BaseLibraryTests : EngineTest
{
    public override void Dispose()
    {
        CommonConstants.isServer = false;
        pServerMsgSendGuaji.getMe().GuajiDic.Clear();
        pServerRoomMgr.reset();
        masterServer_P2PMgr.getMe().m_p2pNet = null;
        pClientMgr.getMe().m_p2pNetClient = null;
        clientMsgMgr.getMe().loop_SendMsg(); // no peer: drops what the test queued
        base.Dispose();
    }

    static void SendGuaji(int playid, bool isguaji)
    {
        NetIncomingMessage msg = masterServer_P2PMgr.getMe().m_p2pNet.CreateIncomingMessage(NetIncomingMessageType.Data, 0);
        msg.Write(playid);
        msg.Write(isguaji);
        pServerMsgSendGuaji.getMe().handle(msg);
    }

    // Room server: idle players are walked in order; Remove keeps the order, AddOrReplace keeps the place and takes the new time.
    [Fact]
    public void IdlePlayersAreWalkedInOrderAndExpireByTheirLatestTime()
    {
        masterServer_P2PMgr.getMe().m_p2pNet = new NetServer(new NetPeerConfiguration("guaji"));
        ServerMgr.getMe().enabled = false; // the room server is there; its login loop is not under test
        for (int id = 1; id <= 3; id++) pServerRoomMgr.getMe().addPlayer(new pServerRoomPlayer { m_playid = id });
        gameMap<int, float> dic = pServerMsgSendGuaji.getMe().GuajiDic;

        SendGuaji(1, true); SendGuaji(2, true); SendGuaji(3, true);
        SendGuaji(2, false);
        Frames(10, 1f);
        SendGuaji(1, true); // player 1 idle again, 10 s later
        Assert.Equal(2, dic.Count);
        Assert.Equal(new[] { 1, 3 }, new[] { dic.getKeyByIndex(0), dic.getKeyByIndex(1) });
        Assert.Equal(10f, dic.getDataByIndex(0), 3);

        Frames(170, 1f); // 180 s after player 3 went idle
        pServerMsgSendGuaji.getMe().loop();
        Assert.Equal(1, dic.Count);
        Assert.Equal(1, dic.getKeyByIndex(0));
        Assert.Null(pServerRoomMgr.getMe().getPlayer(3));
        Assert.Equal(2, pServerRoomMgr.getMe().getPlayerNum());

        pServerMsgSendGuaji.getMe().loop(); // player 1 not yet expired
        Assert.Equal(1, dic.Count);
        Frames(10, 1f);
        pServerMsgSendGuaji.getMe().loop();
        Assert.Equal(0, dic.Count);
        Assert.Null(pServerRoomMgr.getMe().getPlayer(1));
        Assert.NotNull(pServerRoomMgr.getMe().getPlayer(2));
    }

    // An emoji button closes its panel 0.2 s after the click, once; a timer does not outlive its scene.
    [Fact]
    public void EmojiPanelClosesOnceAfterItsDelayAndNotAfterASceneChange()
    {
        pClientMgr.getMe().m_p2pNetClient = new NetClient(new NetPeerConfiguration("emoji")); // in a fight
        GameObject panel = new GameObject("emojipanel");
        GameObject grid = new GameObject("grid");
        grid.transform.SetParent(panel.transform);
        GameObject btn = new GameObject("emoji1");
        btn.transform.SetParent(grid.transform);
        btn.AddComponent<Button>();
        btn.AddComponent<EmojiShowBtn>();
        UnityEngine.Object.DontDestroyOnLoad(panel); // only to watch the panel across the scene change
        Frames(1);

        btn.GetComponent<Button>().onClick.Invoke();
        Frames(5); // 0.1 s
        Assert.True(panel.activeSelf);
        Frames(10); // 0.3 s
        Assert.False(panel.activeSelf);

        panel.SetActive(true);
        Frames(50); // one shot: it does not close the panel again
        Assert.True(panel.activeSelf);

        btn.GetComponent<Button>().onClick.Invoke();
        Frames(5);
        ScenesMgr.getMe().chanageScene("test", "Home", E_SceneType.e_home_scene, null);
        Frames(50);
        Assert.True(panel.activeSelf);
    }

    // The client reads the net settings file and asks the HTTP host written there (first the ipv4 probe of the server list).
    [Fact]
    public void ServerListRequestGoesToTheHostInTheSettingsFile()
    {
        string file = Application.streamingAssetsPath + CommonConstants.NetConfigFile;
        string shipped = File.ReadAllText(file);
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        HttpListener host = new HttpListener();
        host.Prefixes.Add("http://127.0.0.1:" + port + "/t-base/");
        try
        {
            JObject jo = JObject.Parse(shipped);
            jo["httpUrl"] = "http://127.0.0.1:" + port + "/t-base/";
            File.WriteAllText(file, jo.ToString());
            host.Start();
            var got = host.GetContextAsync();

            CommonConstants.loadNet_Json();
            LoginServerMgr.getMe().getServerlist();
            Assert.True(got.Wait(5000));
            Assert.Equal("/t-base/" + httptestipv4.configname, got.Result.Request.Url.AbsolutePath);
            got.Result.Response.StatusCode = 404;
            got.Result.Response.Close();
            Queue<baseThreadData> q = LoginServerMgr.getMe().m_threadqueue;
            for (int i = 0; i < 250 && q.Count == 0; i++) Thread.Sleep(20);
            lock (q) q.Clear(); // the answer is not this test's
        }
        finally
        {
            host.Close();
            File.WriteAllText(file, shipped);
            CommonConstants.loadNet_Json();
        }
    }

    // Back in the lobby after a match, a screen opens again: screen records live in the scene, the game manager does not.
    [Fact]
    public void ScreenOpensAgainAfterASceneChange()
    {
        // xj_GameManager loads the shop data once per run of the game: start these afresh, as a new run would
        foreach (Type t in new[] { typeof(skinMgr), typeof(IconDataMgr) })
            t.GetField(t == typeof(skinMgr) ? "g_skinMgr" : "g_IconDataMgr", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        xj_GameManager gm = xj_GameManager.getMe();
        ui_Loading.ShowOrHide(true);
        ContextManager before = ContextManager.getMe();
        Assert.True(before._contextStack_Ex.ContainsKey(ui_Loading._ReloadingRoomUIContext));

        bool loaded = false;
        ScenesMgr.getMe().chanageScene("返回大厅", "Home", E_SceneType.e_home_scene, () => loaded = true);
        Frames(2);
        Assert.True(loaded);
        Assert.Equal(E_SceneType.e_home_scene, ScenesMgr.getMe().getCurSceneType());
        Assert.Null(GameObject.Find("Canvas/ui_loading"));

        ui_Loading.ShowOrHide(true);
        Assert.NotSame(before, ContextManager.getMe());
        Assert.True(ContextManager.getMe()._contextStack_Ex.ContainsKey(ui_Loading._ReloadingRoomUIContext));
        Assert.NotNull(GameObject.Find("Canvas/ui_loading"));
        Assert.Same(gm, xj_GameManager.getMe());
    }
}
