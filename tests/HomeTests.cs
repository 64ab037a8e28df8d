extern alias servers;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using MasterServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The Home jobs, driven through the game's screens against the stand-in servers: the client logs in through
// its own quick login, loads Home with what the scene holds, and the player clicks the screens' buttons.
public class HomeTests : EngineTest
{
    readonly IDisposable m_servers;

    public HomeTests()
    {
        Reset();
        m_servers = servers::Servers.StandIns.Start(Application.streamingAssetsPath + CommonConstants.NetConfigFile, TextWriter.Null);
    }

    public override void Dispose()
    {
        playerwebsocketMgr.getMe().shutdown();
        m_servers.Dispose();
        Reset();
        base.Dispose();
    }

    static void SetStatic(Type t, string name, object v) =>
        t.GetField(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, v);

    // The game's own once-per-run state, as a fresh start has it.
    static void Reset()
    {
        SetStatic(typeof(playerwebsocketMgr), "g_playerwebsocketMgr", null);
        SetStatic(typeof(LoginServerMgr), "_instance", null);
        SetStatic(typeof(DataMgr), "g_itemData", null);
        SetStatic(typeof(Account), "g_logMgr", null);
        SetStatic(typeof(skinMgr), "g_skinMgr", null);
        skinMgr.skinDatas = new System.Collections.Generic.List<SkinData>();
        SetStatic(typeof(IconDataMgr), "g_IconDataMgr", null);
        SetStatic(typeof(ItemResDataMgr), "g_wd", null);
        SetStatic(typeof(PropsManager), "g_PropsManager", null);
        SetStatic(typeof(pingbiziMgr), "g_itemData", null);
        SetStatic(typeof(GameConfigMgr), "g_itemData", null);
        creatskinlist.flag2 = true;
    }

    // Runs frames until done holds or 5 s pass.
    static bool Until(Func<bool> done)
    {
        var sw = Stopwatch.StartNew();
        while (!done() && sw.ElapsedMilliseconds < 5000) { Frames(1); Thread.Sleep(5); }
        return done();
    }

    // The game's start, its quick login with a device id, and the Home scene as the host's scene table holds it.
    static void LogInToHome(string devid)
    {
        new GameObject("xj_GameManager").AddComponent<xj_GameManager>();
        Singleton<netloopDontdestroy>.getMe();
        playerwebsocketMgr ws = playerwebsocketMgr.getMe();
        ws.connent("127.0.0.1", 8100);
        Assert.True(Until(() => ws.isFirstConnect));
        LogInAgain(devid);
        SceneManager.LoadScene("Home");
        new GameObject("AdMobMgr").AddComponent<AdMobMgr>();
        GameObject share = new GameObject("ShareMgr");
        share.AddComponent<cn.sharesdk.unity3d.ShareSDK>();
        share.AddComponent<ShareMgr>();
        new GameObject("MainSceneLogin").AddComponent<MainSceneLogin>();
        Frames(3);
        Assert.NotNull(ui_MainScene.getMe());
    }

    static void LogInAgain(string devid)
    {
        LoginServerMgr.getMe().m_islogin = false;
        LoginServerMgr.getMe().loginWeixin(devid);
        Assert.True(Until(() => LoginServerMgr.getMe().m_islogin));
    }

    static void Click(Button b) { b.onClick.Invoke(); Frames(1); }
    static void Yes() => Click(ui_messageBox1.getMe().GetComponentInChildren<PromptBtn>().GetComponent<Button>());
    static string Message() => ui_messageBox2.getMe()._messageBox.text;

    // Skin shop (walked into from the lobby): a skin bought with gold costs its price on the server,
    // is worn, and is still worn after logging in again; with the gold spent the next costs too much.
    [Fact]
    public void SkinBoughtWithGold_IsWornAfterLoggingInAgain_NextIsTooDear()
    {
        LogInToHome("dev-skin");
        GameObject zone = new GameObject("creatskinlist");
        zone.AddComponent<BoxCollider>().isTrigger = true;
        zone.AddComponent<creatskinlist>();
        GameObject hip = new GameObject("Hip");
        hip.AddComponent<Hip>();
        Collider hipCollider = hip.AddComponent<BoxCollider>();
        MethodInfo stay = typeof(creatskinlist).GetMethod("OnTriggerStay", BindingFlags.Instance | BindingFlags.NonPublic);
        for (int i = 0; i < 30; i++) { stay.Invoke(zone.GetComponent<creatskinlist>(), new object[] { hipCollider }); Frames(1); } // the player's hip stands in the zone
        ui_Skin shop = ui_Skin.getMe();
        Assert.NotNull(shop);

        SkinData skin = skinMgr.skinDatas[1];
        int gold = Account.getMe().m_gold;
        Click(Array.Find(shop.GetComponentsInChildren<SkinBtn>(), b => b.m_SkinData == skin).skinBtn);
        Click(shop.m_BuyOrWearBtn);
        Yes();
        Assert.Equal("购买成功", Message());
        Assert.Equal(gold - skin.skinPrice, Account.getMe().m_gold);
        Assert.Equal(SkinState.e_ChuanDai, skin.SkinState);

        Click(Array.Find(shop.GetComponentsInChildren<SkinBtn>(), b => b.m_SkinData == skinMgr.skinDatas[2]).skinBtn);
        Click(shop.m_BuyOrWearBtn);
        Yes();
        Assert.Equal("金币不足，购买失败", Message());

        LogInAgain("dev-skin");
        Assert.Equal(gold - skin.skinPrice, Account.getMe().m_gold);
        Assert.Equal(SkinState.e_ChuanDai, DataMgr.getMe().m_Data.m_Skin_SkinStateMap[skin.skinName]);
    }

    // Stamina bought with gold (header's stamina button): 50 gold for 25 stamina, on the server.
    [Fact]
    public void StaminaBoughtWithGold()
    {
        LogInToHome("dev-tili");
        int gold = Account.getMe().m_gold, tili = Account.getMe().m_tili;
        ui_tili.ShowOrHide(true);
        Frames(1);
        Click(ui_tili.getMe().goumai);
        Yes();
        Assert.True(Until(() => Account.getMe().m_tili == tili + 25));
        Assert.Equal(gold - 50, Account.getMe().m_gold);
        LogInAgain("dev-tili");
        Assert.Equal(gold - 50, Account.getMe().m_gold);
    }

    // An unknown gift code: the reply's error on the failure screen.
    [Fact]
    public void UnknownGiftCode_ShowsTheReplysError()
    {
        LogInToHome("dev-code");
        UI_Exchange.ShowOrHide(true);
        Frames(1);
        UI_Exchange ex = UnityEngine.Object.FindObjectOfType<UI_Exchange>();
        ex.input.text = "NOSUCHCODE";
        Click(ex.ok);
        Assert.True(Until(() => UnityEngine.Object.FindObjectOfType<UI_ExchangeFail>() != null));
        Frames(1);
        Assert.Equal("兑换码不存在", UnityEngine.Object.FindObjectOfType<UI_ExchangeFail>().errorstr.text);
    }

    // Watching an ad for gold: no ad ever loads, so the code's no-ad message shows and no gold comes.
    [Fact]
    public void AdForGold_NoAdLoads()
    {
        LogInToHome("dev-ad");
        int gold = Account.getMe().m_gold;
        Click(ui_MainScene.getMe().GetComponentInChildren<AdMobGoldBtn>().m_button);
        Assert.Equal("视频正在加载,请稍候再试", Message());
        Frames(5);
        Assert.Equal(gold, Account.getMe().m_gold);
    }

    // A bug report from the lobby's bug button reaches the server.
    [Fact]
    public void BugReport_IsSubmitted()
    {
        LogInToHome("dev-bug");
        Click(ui_MainScene.getMe().transform.Find("bug").GetComponent<Button>());
        ui_Bug bug = UnityEngine.Object.FindObjectOfType<ui_Bug>();
        bug.bugPos.text = "Home";
        bug.bugContent.text = "the door sticks";
        Click(bug.yes);
        Assert.True(Until(() => ui_messageBox2.getMe() != null && Message() == "提交成功"));
    }
}
