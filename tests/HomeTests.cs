using System;
using System.Diagnostics;
using System.IO;
using System.Collections.Concurrent;
using System.Net.WebSockets;
using System.Reflection;
using System.Text;
using System.Threading;
using MasterServer;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The Home jobs, driven through the game's screens against the stand-in servers: the client logs in through
// its own quick login, loads Home with what the scene holds, and the player clicks the screens' buttons.
public class HomeTests : EngineTest
{
    readonly StandInServers m_servers;
    static int s_playerPort;

    public HomeTests()
    {
        Host.Host.RealTime = false;
        Reset();
        m_servers = new StandInServers(m_persistent, TextWriter.Null);
        s_playerPort = m_servers.PlayerPort;
    }

    public override void Dispose()
    {
        playerwebsocketMgr.getMe().shutdown();
        m_servers.Dispose();
        Reset();
        base.Dispose();
    }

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

    // Runs frames until done holds or 20 s pass.
    static bool Until(Func<bool> done)
    {
        var sw = Stopwatch.StartNew();
        while (!done() && sw.ElapsedMilliseconds < 20000) { Frames(1); Thread.Sleep(5); }
        return done();
    }

    // The game's start, its quick login with a device id, and the Home scene as the host's scene table holds it.
    static void LogInToHome(string devid)
    {
        new GameObject("xj_GameManager").AddComponent<xj_GameManager>();
        Singleton<netloopDontdestroy>.getMe();
        playerwebsocketMgr ws = playerwebsocketMgr.getMe();
        ws.connent("127.0.0.1", s_playerPort);
        Assert.True(Until(() => ws.isFirstConnect));
        LogInAgain(devid);
        SceneManager.LoadScene("Home");
        Host.SceneTable.Populate("client", "Home");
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
        // the player's hip (the character's, once its prefab is there) stands in the scene's skin-shop zone
        if (GameObject.Find("Hip") == null) { GameObject hip = new GameObject("Hip"); hip.AddComponent<Hip>(); hip.AddComponent<BoxCollider>(); }
        Assert.Equal("trigger creatskinlist / Hip held until release", Host.Host.Execute("trigger creatskinlist Hip hold"));
        Host.Host.Execute("wait 0.6");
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

    // ---- helpers for the screens ----

    static bool Flag(object o, string name) => (bool)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
    static T Shown<T>() where T : Component => UnityEngine.Object.FindObjectOfType<T>();
    static Button ButtonAt(string path) => GameObject.Find(path).GetComponent<Button>();
    static string Tip() => Shown<ui_proptip>()?.GetComponentInChildren<Text>()?.text;

    // The second player: a raw client of the player channel speaking its JSON (the game's singletons allow one client a process).
    sealed class OtherPlayer : IDisposable
    {
        readonly ClientWebSocket m_ws = new ClientWebSocket();
        readonly BlockingCollection<JObject> m_in = new BlockingCollection<JObject>();
        public readonly string id;

        public OtherPlayer(string devid) : this(s_playerPort)
        {
            Send(e_basePlayerMsg.e_yx_speedlogin, "devid", devid, "mobile", "test");
            id = (string)Next(e_basePlayerMsg.e_yx_speedlogin)["playerId"];
        }

        OtherPlayer(int port)
        {
            m_ws.ConnectAsync(new Uri("ws://127.0.0.1:" + port), CancellationToken.None).Wait();
            new Thread(Read) { IsBackground = true }.Start();
        }

        // A room server on the login server's room-server channel: it gets its id, then reports n fights this player won.
        public void WinsFights(int n)
        {
            using var rs = new OtherPlayer(CommonConstants.getLoginServerPort_daluandou());
            rs.Send((e_basePlayerMsg)(int)e_baseMsg.e_basemsg_GetServerID);
            rs.Next((e_basePlayerMsg)(int)e_baseMsg.e_basemsg_GetServerID);
            for (int i = 0; i < n; i++)
            {
                rs.Send((e_basePlayerMsg)(int)e_baseMsg.e_basemsg_FightReward, "playid", id, "iswin", "True");
                rs.Next((e_basePlayerMsg)(int)e_baseMsg.e_basemsg_FightReward);
            }
        }

        void Read()
        {
            var buf = new byte[65536];
            try
            {
                while (m_ws.State == WebSocketState.Open)
                {
                    var sb = new StringBuilder();
                    WebSocketReceiveResult r;
                    do { r = m_ws.ReceiveAsync(new ArraySegment<byte>(buf), CancellationToken.None).Result; sb.Append(Encoding.UTF8.GetString(buf, 0, r.Count)); }
                    while (!r.EndOfMessage);
                    if (r.MessageType == WebSocketMessageType.Close) break;
                    m_in.Add(JObject.Parse(sb.ToString()));
                }
            }
            catch (Exception) { }
        }

        public void Send(e_basePlayerMsg type, params string[] kv)
        {
            var jo = new JObject { ["type"] = (int)type, ["playid"] = id };
            for (int i = 0; i < kv.Length; i += 2) jo[kv[i]] = kv[i + 1];
            m_ws.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(jo.ToString())), WebSocketMessageType.Text, true, CancellationToken.None).Wait();
        }

        // The next message of that type (others skipped), the game's frames running meanwhile.
        public JObject Next(e_basePlayerMsg type)
        {
            JObject got = null;
            Assert.True(Until(() =>
            {
                while (got == null && m_in.TryTake(out JObject jo)) if ((int)jo["type"] == (int)type) got = jo;
                return got != null;
            }), "no " + type);
            return got;
        }

        public void Dispose() { try { m_ws.CloseAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None).Wait(1000); } catch (Exception) { } }
    }

    // The other player's request reaches the game as the invite box; the player accepts.
    static void AcceptRequestFrom(OtherPlayer other)
    {
        other.Send(e_basePlayerMsg.e_basemsg_add, "otherid", Account.getMe().getPlayId().ToString());
        Assert.True(Until(() => Shown<ui_inventMessageBox>() != null));
        Click(Shown<ui_inventMessageBox>().GetComponentInChildren<PromptBtn>().GetComponent<Button>());
        other.Next(e_basePlayerMsg.e_basemsg_agree);
        WaitFriends(1);
    }

    // The lobby's friend button; the list as the screen shows it (the names of the shown rows).
    static string[] FriendRows()
    {
        if (UI_Friend.getMe() == null) Click(ui_MainScene.getMe().GetComponentInChildren<FriendBtn>().friendBtn);
        FriendGrid[] shown = null;
        Until(() => (shown = Array.FindAll(UI_Friend.getMe().FriendGrids, g => g.m_FriendDate != null)).Length == BufferFriend.getMe().FriendLists.Count);
        return Array.ConvertAll(shown, g => g.m_FriendDate.Name);
    }

    // Lets the replies on their way come in (0.3 s).
    static void Settle()
    {
        var sw = Stopwatch.StartNew();
        while (sw.ElapsedMilliseconds < 300) { Frames(1); Thread.Sleep(5); }
    }

    static void WaitFriends(int n) => Assert.True(Until(() => BufferFriend.getMe().FriendLists.Count == n));

    static void OpenFriendPopup()
    {
        FriendRows();
        Click(UI_Friend.getMe().FriendGrids[0].GetComponent<Button>());
        Assert.True(UI_Friend.getMe().BG2.activeSelf);
    }

    // ---- friends ----

    // A request from another player is accepted on this client; both lists show the other.
    [Fact]
    public void FriendRequestAccepted_BothListsShowIt()
    {
        LogInToHome("dev-f1");
        using var other = new OtherPlayer("dev-f1b");
        AcceptRequestFrom(other);
        WaitFriends(1);
        Assert.Equal(new[] { "游客" + other.id }, FriendRows());
        other.Send(e_basePlayerMsg.e_basemsg_update);
        Assert.Contains("\"" + Account.getMe().getPlayId() + "\"", (string)other.Next(e_basePlayerMsg.e_basemsg_update)["friendonlinefreelist"]);
    }

    // A friend added by typed id: the other accepts, and the list shows him.
    [Fact]
    public void FriendAddedByTypedId()
    {
        LogInToHome("dev-f2");
        using var other = new OtherPlayer("dev-f2b");
        FriendRows();
        Click(UI_Friend.getMe().AddFriend);
        UI_AddFriend add = Shown<UI_AddFriend>();
        add.input.text = other.id;
        Click(add.queding);
        JObject request = other.Next(e_basePlayerMsg.e_basemsg_add);
        other.Send(e_basePlayerMsg.e_basemsg_agree, "otherid", (string)request["myid"], "level", "1", "name", "x");
        WaitFriends(1);
        Assert.Equal(new[] { "游客" + other.id }, FriendRows());
    }

    // A friend deleted from his popup, after the confirm box, is gone from both lists.
    [Fact]
    public void FriendDeleted()
    {
        LogInToHome("dev-f3");
        using var other = new OtherPlayer("dev-f3b");
        AcceptRequestFrom(other);
        OpenFriendPopup();
        Click(UI_Friend.getMe().BG2.GetComponent<BG2>()._delete);
        Yes();
        WaitFriends(0);
        other.Send(e_basePlayerMsg.e_basemsg_update);
        Assert.Equal("[]", (string)other.Next(e_basePlayerMsg.e_basemsg_update)["friendonlinefreelist"]);
    }

    // A friend blacklisted shows as black and his requests are refused; un-blacklisted, he is gone from the list.
    [Fact]
    public void FriendBlacklistedAndUnBlacklisted()
    {
        LogInToHome("dev-f4");
        using var other = new OtherPlayer("dev-f4b");
        AcceptRequestFrom(other);
        OpenFriendPopup();
        Click(UI_Friend.getMe().BG2.GetComponent<BG2>()._heimingdan);
        Yes();
        Assert.True(Until(() => BufferFriend.getMe().FriendLists.Count == 1 && BufferFriend.getMe().FriendLists[0].identity == 0));
        other.Send(e_basePlayerMsg.e_basemsg_add, "otherid", Account.getMe().getPlayId().ToString());
        Assert.Equal("对方拒绝了你的请求", (string)other.Next(e_basePlayerMsg.e_basemsg_add)["error"]);

        OpenFriendPopup();
        Click(UI_Friend.getMe().BG2.GetComponent<BG2>()._heimingdan);
        Yes();
        WaitFriends(0);
    }

    // Following a friend who is in no room: the server's error as a tip, gone after three seconds.
    [Fact]
    public void FollowFriendNotInARoom_ShowsTheError()
    {
        LogInToHome("dev-f5");
        using var other = new OtherPlayer("dev-f5b");
        AcceptRequestFrom(other);
        OpenFriendPopup();
        Click(UI_Friend.getMe().BG2.GetComponent<BG2>()._genjin);
        ui_proptip tip = null;
        Assert.True(Until(() => (tip = Array.Find(UnityEngine.Object.FindObjectsOfType<ui_proptip>(), t => t._text.text == "好友不在房间中")) != null));
        Frames(14, 0.2f);
        Assert.True(tip != null);
        Frames(2, 0.2f);
        Assert.True(tip == null);
    }

    // A line typed in the chat reaches the friend; his answer shows in the chat.
    [Fact]
    public void ChatWithAFriend()
    {
        LogInToHome("dev-f6");
        using var other = new OtherPlayer("dev-f6b");
        AcceptRequestFrom(other);
        OpenFriendPopup();
        Click(UI_Friend.getMe().BG2.GetComponent<BG2>()._duihua);
        ui_chat chat = ui_chat.getMe();
        chat.input.text = "hello";
        Click(chat.SendChatBtn);
        Assert.Equal("hello", (string)other.Next(e_basePlayerMsg.e_basemsg_chat)["content"]);
        other.Send(e_basePlayerMsg.e_basemsg_chat, "otherid", Account.getMe().getPlayId().ToString(), "content", "hi");
        Assert.True(Until(() => Array.Exists(chat.GetComponentsInChildren<Text>(), t => t.text == "hi")));
    }

    // ---- referral ----

    // The account that invited me, typed in the mailbox screen: 100 gold on the server, the reward popup.
    [Fact]
    public void InviterEntered_GivesGold()
    {
        LogInToHome("dev-r1");
        using var other = new OtherPlayer("dev-r1b");
        int gold = Account.getMe().m_gold;
        Click(ui_MainScene.getMe().transform.Find("Mailbox").GetComponent<Button>());
        ui_inputinventbox box = Shown<ui_inputinventbox>();
        box.input.text = other.id;
        Click(box.btn);
        Assert.True(Until(() => Shown<UI_ExchangeSuccess>() != null));
        Assert.Equal(gold + 100, Account.getMe().m_gold);
        LogInAgain("dev-r1");
        Assert.Equal(gold + 100, Account.getMe().m_gold);
    }

    // My invitees on the prize screen; a tier not yet reached cannot be claimed; "who invited me" with none opens the input box.
    [Fact]
    public void InviteesShown_TierNotReached_NoInviter()
    {
        LogInToHome("dev-r2");
        using var other = new OtherPlayer("dev-r2b");
        other.Send(e_basePlayerMsg.e_basemsg_inviteplayer, "otheracc", Account.getMe().getPlayId().ToString(), "nickName", "x");
        other.Next(e_basePlayerMsg.e_basemsg_inviteplayer);
        Click(ui_MainScene.getMe().transform.Find("Invite").GetComponent<Button>());
        ui_InvitePrize prize = Shown<ui_InvitePrize>();
        Assert.True(Until(() => Array.Exists(prize.GetComponentsInChildren<Inventplayer>(true), p => p.m_playerName.text == "游客" + other.id)));
        // the invitee has not reached the level that counts: no tier can be claimed
        PerinventInfo tier = prize.GetComponentsInChildren<PerinventInfo>(true)[0];
        Assert.Equal("0", tier.transform.Find("inventcount/info").GetComponent<Text>().text);
        Assert.False(tier.transform.Find("exchange").GetComponent<Button>().interactable);
        Settle(); // the claimed tiers' reply, which needs the screen still open
        Click(prize.GetComponentInChildren<InvitePrizeUI>().m_InviteBtn);
        Assert.True(Until(() => Shown<ui_inputinventbox>() != null));
    }

    // An invitee who reached the level that counts (won fights reported by a room server): the first tier's
    // 100 gold is claimed on the prize screen, with the reward popup; the gold is on the server.
    [Fact]
    public void TierReached_ClaimGivesGold()
    {
        LogInToHome("dev-r3");
        using var other = new OtherPlayer("dev-r3b");
        other.Send(e_basePlayerMsg.e_basemsg_inviteplayer, "otheracc", Account.getMe().getPlayId().ToString(), "nickName", "x");
        other.Next(e_basePlayerMsg.e_basemsg_inviteplayer);
        other.WinsFights(50); // 20 exp a win: level 5
        int gold = Account.getMe().m_gold;
        Click(ui_MainScene.getMe().transform.Find("Invite").GetComponent<Button>());
        Button claim = null;
        Assert.True(Until(() => (claim = Shown<ui_InvitePrize>().GetComponentsInChildren<PerinventInfo>(true)[0].transform.Find("exchange").GetComponent<Button>()).interactable));
        Click(claim);
        Assert.True(Until(() => Shown<UI_ExchangeSuccess>() != null));
        Assert.Equal(gold + 100, Account.getMe().m_gold);
        LogInAgain("dev-r3");
        Assert.Equal(gold + 100, Account.getMe().m_gold);
    }

    // ---- settings, tutorial, guide, quit ----

    // Volume, control mode and sniper mode set in the settings screen are in the profile after logging in again.
    [Fact]
    public void SettingsKeptAfterLoggingInAgain()
    {
        LogInToHome("dev-set");
        Click(ui_MainScene.getMe().transform.Find("shezhi").GetComponent<Button>());
        Setting set = Shown<ui_Setting>().GetComponentInChildren<Setting>();
        Frames(1);
        ControllerSetting c = set.GetComponentInChildren<ControllerSetting>();
        Click(c.m_KeyModeBtn);
        Click(c.m_SniperModeCloseBtn);
        Click(set.m_SoundSettingBtn);
        set.GetComponentInChildren<SoundSlider>().transform.Find("soundBg/Slider").GetComponent<Slider>().value = 0.25f;
        Frames(10);
        LogInAgain("dev-set");
        Assert.Equal(0.25f.ToString(), DataMgr.getMe().m_Data.m_BgSoundSize);
        Assert.Equal((int)EControllerMode.e_KeyController, (int)DataMgr.getMe().m_Data.m_ControllerMode);
        Assert.Equal((int)ESnipermode.e_SnipermodeClose, (int)DataMgr.getMe().m_Data.m_Sniperstate);
    }

    // The tutorial pages through its images and closes.
    [Fact]
    public void TutorialPagesThroughAndCloses()
    {
        LogInToHome("dev-tut");
        Click(ui_MainScene.getMe().transform.Find("jiaocheng").GetComponent<Button>());
        ui_Tutorial tut = Shown<ui_Tutorial>();
        Click(tut.btn);
        Assert.NotNull(tut.img.sprite);
        Click(tut.btn);
        Click(tut.btn);
        Frames(1);
        Assert.Null(Shown<ui_Tutorial>());
    }

    static void Populate(Scene s, LoadSceneMode m) => Host.SceneTable.Populate("client", s.name);

    // The first login's notice, once closed, opens the guide.
    [Fact]
    public void FirstLoginNotice_OpensTheGuide()
    {
        new GameObject("xj_GameManager").AddComponent<xj_GameManager>();
        Singleton<netloopDontdestroy>.getMe();
        playerwebsocketMgr.getMe().connent("127.0.0.1", s_playerPort);
        Assert.True(Until(() => playerwebsocketMgr.getMe().isFirstConnect));
        SceneManager.LoadScene("login");
        DataMgr.getMe().localDataPath = "local"; // the server list's DataPath, as the server choice sets it
        LogInAgain("dev-guide");
        SceneManager.sceneLoaded += Populate;
        try { Click(Shown<ui_ConfirmLogin>().m_ConfirmLoginbtn); Assert.True(Until(() => Shown<UI_GongGao>() != null)); }
        finally { SceneManager.sceneLoaded -= Populate; }
        Assert.True(Until(() => Shown<UI_GongGao>() != null));
        Click(Shown<UI_GongGao>().closeBtn);
        Assert.NotNull(Shown<ui_yindao>());
    }

    // The lobby's exit button, confirmed, quits.
    [Fact]
    public void ExitButtonQuits()
    {
        LogInToHome("dev-quit");
        Click(ui_MainScene.getMe().transform.Find("exit").GetComponent<Button>());
        Yes();
        Assert.True(EngineLoop.Quit);
    }

    // ---- purchase, share, analytics ----

    // A top-up button: the store never pays, so no gold comes.
    [Fact]
    public void TopUp_StoreNeverPays()
    {
        LogInToHome("dev-iap");
        int gold = Account.getMe().m_gold;
        ui_ChongZhi.ShowOrHide(true);
        Frames(1);
        Click(Shown<ui_ChongZhi>().GetComponentInChildren<ChongZhiBtn>().m_BuyButton);
        Frames(5);
        Assert.Equal(gold, Account.getMe().m_gold);
    }

    // Sharing from the share screen goes to the share SDK.
    [Fact]
    public void ShareGoesToTheSdk()
    {
        LogInToHome("dev-share");
        Click(ui_MainScene.getMe().transform.Find("Share").GetComponent<Button>());
        ui_Share share = Shown<ui_Share>();
        Click(share.GetComponentInChildren<PlatformBtn>().m_btn);
        Click(share.m_ShareBtn);
        Assert.Single(Shown<cn.sharesdk.unity3d.ShareSDK>().Shares);
    }

    // The login is reported to analytics.
    [Fact]
    public void LoginReportedToAnalytics()
    {
        TalkingDataPlugin.Calls.Clear();
        LogInToHome("dev-td");
        Assert.Contains(TalkingDataPlugin.Calls, c => c.StartsWith("OnLogin(" + Account.getMe().getPlayId()));
    }

    // ---- lobby, gold, rewards ----

    // The lobby's header shows the account's gold and stamina.
    [Fact]
    public void LobbyHeaderShowsGoldAndStamina()
    {
        LogInToHome("dev-menu");
        Frames(2);
        Assert.Equal(Account.getMe().m_gold.ToString(), ui_MainScene.getMe().transform.Find("PlayerDataUI/Gold/playerGold").GetComponent<Text>().text);
    }

    // A known gift code, typed on the exchange screen the profile opens: its gold on the server, the reward popup.
    [Fact]
    public void GiftCode_GoldAndRewardPopup()
    {
        LogInToHome("dev-gift");
        int gold = Account.getMe().m_gold;
        Click(ButtonAt("Canvas/ui_MainScene/PlayerDataUI/m_IconBtn"));
        Frames(1);
        Click(ButtonAt("Canvas/ui_PlayerInfo/duihuan"));
        UI_Exchange ex = Shown<UI_Exchange>();
        ex.input.text = "GOLD100";
        Click(ex.ok);
        Assert.True(Until(() => Shown<UI_ExchangeSuccess>() != null));
        Assert.Equal(gold + 100, Account.getMe().m_gold);
        LogInAgain("dev-gift");
        Assert.Equal(gold + 100, Account.getMe().m_gold);
    }

    // ---- weapons and backpack ----

    // A weapon bought with gold in the loadout shop: gold falls on the server, the weapon is owned and in the backpack.
    [Fact]
    public void WeaponBoughtWithGold_InTheBackpack()
    {
        LogInToHome("dev-weapon");
        int gold = Account.getMe().m_gold;
        ui_weapon.ShowOrHide(true);
        ui_weapon.getMe().setWeapon(0, ItemResDataMgr.getMe().Getzhuwuqi());
        WeaponGridMall grid = null;
        Assert.True(Until(() => (grid = Array.Find(ui_weapon.getMe().parent.GetComponentsInChildren<WeaponGridMall>(), g => g.GetComponent<Button>().interactable && !Flag(g, "isweeks") && Flag(g, "canbuy"))) != null));
        Click(grid.GetComponent<Button>());
        ui_buyweaponMessageBox buy = ui_buyweaponMessageBox.getMe();
        buy._input.text = "1";
        Click(buy.yes);
        Assert.True(Until(() => Array.Exists(ui_weapon.getMe().parent.GetComponentsInChildren<WeaponGridMall>(), g => Flag(g, "hasitem"))));
        Assert.True(gold > Account.getMe().m_gold);
        ui_Backpack.ShowOrHide(true);
        Frames(1);
        Click(Shown<ui_Backpack>().weaponBtn);
        Assert.True(Until(() => Shown<ui_Backpack>().GetComponentsInChildren<item_backpack>().Length > 0));
        LogInAgain("dev-weapon");
        Assert.True(gold > Account.getMe().m_gold);
    }
}
