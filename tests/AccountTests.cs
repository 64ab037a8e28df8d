extern alias servers;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using MasterServer;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using HostCmd = Host.Host;

// The client's log-in, account and profile jobs, from the client's start (host -- client), driven through its screens
// with the host's typed commands, against the outside servers' stand-ins run in-process on free ports.
public class AccountTests : EngineTest
{
    readonly Lines m_log = new Lines();
    static Lines s_log;
    readonly StandInServers m_servers;
    readonly int m_playerPort;

    public AccountTests()
    {
        FreshProcess();
        m_servers = new StandInServers(m_persistent, s_log = m_log);
        m_playerPort = m_servers.PlayerPort;
        Environment.SetEnvironmentVariable("UNITY_DEVICE_UNIQUE_IDENTIFIER", "device-" + Guid.NewGuid().ToString("N"));
        HostCmd.RealTime = false;
        HostCmd.Start("client");
    }

    public override void Dispose()
    {
        base.Dispose();
        m_servers.Dispose();
        Environment.SetEnvironmentVariable("UNITY_DEVICE_UNIQUE_IDENTIFIER", null);
        FreshProcess();
    }

    // The game's own singletons and the statics these jobs set start empty, as in a new process.
    static void FreshProcess()
    {
        ResetSingletons();
        typeof(LoginServerMgr).GetField("g_getversion", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
        ui_ChooseServer.m_curServer = null;
        CommonConstants.isServer = false;
    }

    // the stand-ins' console, line by line
    sealed class Lines : TextWriter
    {
        readonly List<string> m_lines = new List<string>();
        readonly StringBuilder m_cur = new StringBuilder();
        public override Encoding Encoding => Encoding.UTF8;
        public override void Write(char c)
        {
            lock (m_lines)
            {
                if (c == '\n') { m_lines.Add(m_cur.ToString()); m_cur.Clear(); }
                else if (c != '\r') m_cur.Append(c);
            }
        }
        public override string ToString() { lock (m_lines) return string.Join("\n", m_lines); }
        public string Find(Regex re)
        {
            lock (m_lines)
                for (int i = m_lines.Count - 1; i >= 0; i--)
                {
                    Match m = re.Match(m_lines[i]);
                    if (m.Success) return m.Groups[1].Value;
                }
            return null;
        }
    }

    // ---- the player's hands: the host's typed commands ----

    // runs frames until done holds (or 20 s pass); fails showing the screens
    static void Until(Func<bool> done, float seconds = 20)
    {
        Stopwatch sw = Stopwatch.StartNew();
        while (!done() && sw.Elapsed.TotalSeconds < seconds) HostCmd.Frame();
        HostCmd.Frame(); // screens just opened start (and take their listeners) before the next click
        Assert.True(done(), HostCmd.Execute("list") + "\n" + s_log);
    }

    static void Do(string line, string expect)
    {
        string answer = HostCmd.Execute(line);
        Assert.True(answer.StartsWith(expect), line + " -> " + answer);
        HostCmd.Frame(); // the frame of the click ends (what it closed is destroyed) before the next network pump
    }
    static void Click(string path) => Do("click Canvas/" + path, "clicked");
    static void Type(string path, string text) => Do("type Canvas/" + path + " \"" + text + "\"", "Canvas/");
    // open: in the screens' context table (a closed one lingers until the frame's end)
    static bool Shown(string screen)
    {
        foreach (s_UIObj ui in Singleton<ContextManager>.Instance._contextStack_Ex.Values)
            if (ui._GameObject != null && ui._GameObject.name == screen) return true;
        return false;
    }
    static string Text(string path) => GameObject.Find("Canvas/" + path).GetComponent<Text>().text;
    static bool Box(string text) => Shown("ui_Prompt2") && Text("ui_Prompt2/_messageBox") == text;

    string Code(string email) => m_log.Find(new Regex("verification code for " + Regex.Escape(email) + ": (\\d+)"));

    // the first screens: the server list arrives, confirm opens the player channel and the login screen
    static void ChooseServer()
    {
        Until(() => Shown("ui_ChooseServer") && GameObject.Find("Canvas/ui_ChooseServer/m_dropDownItem").GetComponent<Dropdown>().options.Count > 0);
        Click("ui_ChooseServer/m_Queding");
        Until(() => Shown("ui_GameLogin"));
    }

    static void QuickLogin()
    {
        Click("ui_GameLogin/m_QuickLoginBtn");
        Until(() => Shown("ui_ConfirmLogin"));
    }

    static void EnterHome()
    {
        Click("ui_ConfirmLogin/m_ConfirmLoginbtn");
        Until(() => Shown("ui_MainScene") && Shown("ui_gonggao"));
        Click("ui_gonggao/closeBtn");
    }

    void Register(string email, string password)
    {
        Click("ui_GameLogin/m_EmailLoginBtn");
        Until(() => Shown("ui_denglu"));
        Click("ui_denglu/zhuce");
        Until(() => Shown("ui_zhuce"));
        Type("ui_zhuce/zhanghao", email);
        Click("ui_zhuce/fasong");
        Until(() => Code(email) != null && Box("验证码发送成功，请查看邮箱"));
        Click("ui_Prompt2/ok");
        Type("ui_zhuce/mima", password);
        Type("ui_zhuce/yanzhengma", Code(email));
        Click("ui_zhuce/zhuce");
        Until(() => Shown("ui_Prompt2"));
        Click("ui_Prompt2/ok");
        Until(() => Shown("ui_denglu") && !Shown("ui_zhuce"));
    }

    static void EmailLogin(string email, string password)
    {
        Type("ui_denglu/zhanghao", email);
        Type("ui_denglu/mima", password);
        Click("ui_denglu/denglu");
    }

    // A new device logs in with its device id and lands in Home with the default
    // profile (guest name, first skin, an icon of the table) saved to the server; first login shows the guide after the announcement.
    [Fact]
    public void NewDeviceLandsInHomeWithTheDefaultProfile()
    {
        ChooseServer();
        QuickLogin();
        int id = Account.getMe().getPlayId();
        EnterHome();
        Assert.Equal("游客" + id, Text("ui_MainScene/PlayerDataUI/playerName"));
        Assert.Equal("1", Text("ui_MainScene/PlayerDataUI/playerlevel"));
        Until(() => Shown("ui_yindao"));
        Assert.Equal("Prefabs/Character/DaLuanDouMode/Character0/Characterdefult1", DataMgr.getMe().m_Data.m_CharacterPfbPath);
        Assert.Contains(DataMgr.getMe().m_Data.m_CurIconPath, IconDataMgr.getMe()._map_yuan_fang.Keys);
        Assert.NotNull(m_log.Find(new Regex("(new account " + id + " for device ANDROID-device-)")));
    }

    // An e-mail account is registered with the code the server sent; a wrong password shows the reply's
    // error and the log-in screen again; the right one logs in.
    [Fact]
    public void RegisteredEmailLogsInAndAWrongPasswordShowsTheError()
    {
        ChooseServer();
        Register("ann@example.com", "pw1");
        EmailLogin("ann@example.com", "nope");
        Until(() => Box("密码错误") && Shown("ui_denglu"));
        Click("ui_Prompt2/ok");
        EmailLogin("ann@example.com", "pw1");
        Until(() => Shown("ui_ConfirmLogin") && !Shown("ui_denglu"));
        Assert.True(LoginServerMgr.getMe().m_islogin);
    }

    // A forgotten password is sent for the registered e-mail once its code is given; OK goes back to log-in.
    [Fact]
    public void ForgottenPasswordIsRecoveredWithTheCode()
    {
        ChooseServer();
        Register("bob@example.com", "secret");
        Click("ui_denglu/wangjimima");
        Until(() => Shown("ui_zhaohuimima"));
        Type("ui_zhaohuimima/zhanghao", "bob@example.com");
        string first = Code("bob@example.com");
        Click("ui_zhaohuimima/fasong");
        Until(() => Code("bob@example.com") != first && Shown("ui_Prompt2"));
        Click("ui_Prompt2/ok");
        Type("ui_zhaohuimima/yanzhengma", Code("bob@example.com"));
        Click("ui_zhaohuimima/queding");
        Until(() => Box("密码已发送至注册邮箱，请查看邮箱!"));
        Assert.NotNull(m_log.Find(new Regex("password of bob@example.com: (secret)")));
        Click("ui_Prompt2/ok");
        Until(() => Shown("ui_denglu") && !Shown("ui_zhaohuimima"));
    }

    // The heartbeat runs from the first connect; when the same account logs in on another device the first is
    // told so and OK quits the game.
    [Fact]
    public void SecondLoginOfTheAccountKicksTheFirst()
    {
        ChooseServer();
        QuickLogin();
        using (ClientWebSocket other = new ClientWebSocket())
        {
            other.ConnectAsync(new Uri("ws://127.0.0.1:" + m_playerPort), CancellationToken.None).Wait();
            string login = new JObject { ["type"] = (int)e_basePlayerMsg.e_yx_speedlogin, ["devid"] = DeviceID.Get() }.ToString();
            other.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(login)), WebSocketMessageType.Text, true, CancellationToken.None).Wait();
            Until(() => Box("账号在其他地方登录！"));
        }
        Click("ui_Prompt2/ok");
        Assert.True(EngineLoop.Quit);
    }

    // At the confirm screen, switch account logs out and shows the log-in buttons; switch server closes the
    // channel without the lost-connection box and shows the server list, from which the player connects again.
    [Fact]
    public void SwitchAccountThenServer()
    {
        ChooseServer();
        QuickLogin();
        Click("ui_ConfirmLogin/m_ChangeAccontbtn");
        Until(() => Shown("ui_GameLogin") && !LoginServerMgr.getMe().m_islogin);
        QuickLogin();
        Click("ui_ConfirmLogin/m_ChangeServerbtn");
        Until(() => Shown("ui_ChooseServer") && playerwebsocketMgr.getMe().getWS() == null);
        HostCmd.Run(0.5f);
        Assert.False(Shown("ui_Prompt2"));
        ChooseServer();
    }

    // A dropped player channel shows the box whose OK quits.
    [Fact]
    public void LostChannelShowsTheBox()
    {
        ChooseServer();
        m_servers.Dispose();
        Until(() => Box("服务器连接不上，请退出游戏"));
        Click("ui_Prompt2/ok");
        Assert.True(EngineLoop.Quit);
    }

    // Entering Home, a client older than the server's version is told to update.
    [Fact]
    public void OlderClientIsToldToUpdate()
    {
        m_servers.Login.m_version = "2.0";
        ChooseServer();
        QuickLogin();
        Click("ui_ConfirmLogin/m_ConfirmLoginbtn");
        Until(() => Box("您当前的版本为1.0，最新版为2.0，将前往AppStore下载最新版本。"));
    }

    // With the server's time-limited event on, Home marks it (time-limited skins on sale).
    [Fact]
    public void TimeLimitedEventIsMarkedInHome()
    {
        m_servers.Login.m_timeLimitOn = true;
        ChooseServer();
        QuickLogin();
        EnterHome();
        Until(() => skinMgr.getMe().guoqing == 1);
    }

    // A renamed player quits (the channel closes), starts the game again, which
    // remembers the server and the last account, logs in with it and sees the new name.
    [Fact]
    public void RenamedPlayerSeesTheNewNameAfterLoggingInAgain()
    {
        ChooseServer();
        QuickLogin();
        EnterHome();
        Click("ui_MainScene/PlayerDataUI/m_IconBtn");
        Until(() => Shown("ui_PlayerInfo"));
        Click("ui_PlayerInfo/m_ChangeNameBtn");
        Until(() => Shown("ui_Name"));
        Type("ui_Name/input", "Zed");
        Click("ui_Name/m_yesBtn");
        Assert.Equal("Zed", Singleton<PlayerMgr>.getMe().getMyselfPlayer().m_name); // the character the Home scene made
        Until(() => Box("改名成功") && Text("ui_PlayerInfo/_Name") == "Zed");
        HostCmd.Run(0.5f); // the profile and the name reach the server

        Do("press Escape", "pressed");
        Until(() => Shown("ui_Prompt"));
        Do("release Escape", "released");
        Click("ui_Prompt/yes");
        Assert.True(EngineLoop.Quit);

        EngineLoop.Reset();
        FreshProcess();
        HostCmd.Start("client");
        ChooseServer();
        Click("ui_GameLogin/m_LastLoginBtn");
        Until(() => Shown("ui_ConfirmLogin"));
        EnterHome();
        Assert.Equal("Zed", Text("ui_MainScene/PlayerDataUI/playerName"));
    }

    // The profile shows level, exp, gold and month-card days; a new icon from the table is taken into
    // the header's profile and saved.
    [Fact]
    public void ProfileShowsTheAccountAndTakesANewIcon()
    {
        ChooseServer();
        QuickLogin();
        EnterHome();
        Click("ui_MainScene/PlayerDataUI/m_IconBtn");
        Until(() => Shown("ui_PlayerInfo"));
        Assert.Equal("1", Text("ui_PlayerInfo/m_Level"));
        Assert.Equal(Account.getMe().m_gold.ToString(), Text("ui_PlayerInfo/m_Gold"));
        Assert.Equal("0", Text("ui_PlayerInfo/m_yuekaday"));
        Click("ui_PlayerInfo/m_ChangeIconBtn");
        Until(() => Shown("ui_touxiang"));
        string icon = DataMgr.getMe().m_Data.m_CurIconPath == "infoicon/2" ? "icon1" : "icon2";
        Click("ui_touxiang/" + icon);
        Click("ui_touxiang/yes");
        Until(() => !Shown("ui_touxiang"));
        Assert.Equal(IconDataMgr.getMe().map["icon/" + icon.Substring(4)], DataMgr.getMe().m_Data.m_CurIconPath);
        Assert.Same(Resources.Load<Sprite>(IconDataMgr.getMe()._map_yuan_fang[DataMgr.getMe().m_Data.m_CurIconPath]),
            GameObject.Find("Canvas/ui_PlayerInfo/m_Icon").GetComponent<Image>().sprite);
    }

    // A quick-login account binds an e-mail with its code from the profile (a wrong code is refused with the
    // reply's error); the bind button goes, and the e-mail then logs into the same account.
    [Fact]
    public void QuickLoginAccountBindsAnEmail()
    {
        ChooseServer();
        QuickLogin();
        int id = Account.getMe().getPlayId();
        EnterHome();
        Click("ui_MainScene/PlayerDataUI/m_IconBtn");
        Until(() => Shown("ui_PlayerInfo") && !LoginServerMgr.getMe().isbangding);
        Click("ui_PlayerInfo/m_bangding/btn");
        Until(() => Shown("ui_bangding"));
        Type("ui_bangding/zhanghao", "cat@example.com");
        Click("ui_bangding/fasong");
        Until(() => Code("cat@example.com") != null && Shown("ui_Prompt2"));
        Click("ui_Prompt2/ok");
        Type("ui_bangding/mima", "pw");
        Type("ui_bangding/yanzhengma", "0");
        Click("ui_bangding/bangding");
        Until(() => Box("验证码错误")); // a refused bind leaves the screen and the button for another try
        Click("ui_Prompt2/ok");
        Assert.True(Shown("ui_bangding") && !LoginServerMgr.getMe().isbangding);
        Click("ui_bangding/fasong");
        Until(() => Shown("ui_Prompt2"));
        Click("ui_Prompt2/ok");
        Type("ui_bangding/yanzhengma", Code("cat@example.com"));
        Click("ui_bangding/bangding");
        Until(() => !Shown("ui_bangding") && LoginServerMgr.getMe().isbangding);
        Click("ui_Prompt2/ok");
        Do("click Canvas/ui_PlayerInfo/m_bangding/btn", "error: nothing shown");

        using (ClientWebSocket other = new ClientWebSocket())
        {
            other.ConnectAsync(new Uri("ws://127.0.0.1:" + m_playerPort), CancellationToken.None).Wait();
            string login = new JObject { ["type"] = (int)e_basePlayerMsg.e_loginaccmima, ["youxiang"] = "cat@example.com", ["mima"] = "pw" }.ToString();
            other.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(login)), WebSocketMessageType.Text, true, CancellationToken.None).Wait();
            byte[] buf = new byte[8192];
            JObject reply = JObject.Parse(Encoding.UTF8.GetString(buf, 0, other.ReceiveAsync(new ArraySegment<byte>(buf), CancellationToken.None).Result.Count));
            Assert.Equal(id + "", (string)reply["playid"]);
        }
    }
}
