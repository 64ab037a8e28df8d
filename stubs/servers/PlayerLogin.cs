// Stand-in for the game's login server, player channel: login (device id, e-mail), accounts, profile, heartbeat and kick, version, announcement, month card.
using System;
using System.Collections.Generic;
using MasterServer;
using Newtonsoft.Json.Linq;

namespace Servers
{
    public sealed partial class LoginServer
    {
        const string KickText = "账号在其他地方登录！";     // hreat's handler checks exactly this text

        partial void RegisterLogin()
        {
            On(e_basePlayerMsg.e_yx_speedlogin, SpeedLogin, false);
            On(e_basePlayerMsg.e_loginaccmima, EmailLogin, false);
            On(e_basePlayerMsg.e_yanzheng, SendCode, false);
            On(e_basePlayerMsg.e_yx_zhuce, Register, false);
            On(e_basePlayerMsg.e_yx_wangji, ForgotPassword, false);
            On(e_basePlayerMsg.e_setyuyan, (s, me, jo) =>
            {
                if (me != null) me.language = Int(jo, "yuyan");
                Reply(s, e_basePlayerMsg.e_setyuyan, J("yuyan", Int(jo, "yuyan")));
            }, false);
            On(e_basePlayerMsg.e_heart, (s, me, jo) =>
            {
                if (s.kicked) Reply(s, e_basePlayerMsg.e_heart, J("errormsg", KickText));
                else Reply(s, e_basePlayerMsg.e_heart, J("playid", me == null ? "-1" : me.playid + ""));
            }, false);
            On(e_basePlayerMsg.e_getVersion, (s, me, jo) => Reply(s, e_basePlayerMsg.e_getVersion, J("v", m_version)), false);
            On(e_basePlayerMsg.e_exit, (s, me, jo) =>
            {
                Logout(s);
                s.kicked = false;
                Reply(s, e_basePlayerMsg.e_exit, J("playid", me.playid + ""));
            });
            On(e_basePlayerMsg.e_basemsg_login, (s, me, jo) =>
            {
                NotifyFriends(me);
                Reply(s, e_basePlayerMsg.e_basemsg_login, J("data", "success"));
            });
            On(e_basePlayerMsg.e_yx_isbang, (s, me, jo) => Reply(s, e_basePlayerMsg.e_yx_isbang, J("bangding", me.email == null ? "0" : "1")));
            On(e_basePlayerMsg.e_weixinbangding, Bind);
            On(e_basePlayerMsg.e_gonggao, (s, me, jo) =>
            {
                JArray list = new JArray();
                foreach (string n in m_notices) list.Add(J("context", n));
                Reply(s, e_basePlayerMsg.e_gonggao, J("gonggao", m_notices.Count + "", "content", list.ToString(Newtonsoft.Json.Formatting.None)));
            });
            On(e_basePlayerMsg.e_yueka_getInfo, (s, me, jo) =>
                Reply(s, e_basePlayerMsg.e_yueka_getInfo, J("data", J("shengyuday", YuekaDays(me)))));
            On(e_basePlayerMsg.e_yueka_lingqu, (s, me, jo) =>
            {
                if (YuekaDays(me) <= 0) { Error(s, e_basePlayerMsg.e_yueka_lingqu, "没有月卡"); return; }
                if (me.yuekaClaimed == DateTime.Today) { Error(s, e_basePlayerMsg.e_yueka_lingqu, "今日已领取"); return; }
                me.yuekaClaimed = DateTime.Today;
                me.gold += 100;
                Reply(s, e_basePlayerMsg.e_yueka_lingqu, J("addgold", "100", "gold", me.gold + ""));
            });
            On(e_basePlayerMsg.e_timeLimit, (s, me, jo) =>
            {
                if (m_timeLimitOn) Reply(s, e_basePlayerMsg.e_timeLimit, J("data", "1"));
                else Error(s, e_basePlayerMsg.e_timeLimit, "活动未开启");
            });
            On(e_basePlayerMsg.e_savaData, (s, me, jo) =>
            {
                me.pifudata = Str(jo, "data") ?? string.Empty;
                Reply(s, e_basePlayerMsg.e_savaData, J("data", "保存成功"));
            });
            On(e_basePlayerMsg.e_getdata, (s, me, jo) =>
                Reply(s, e_basePlayerMsg.e_getdata, J("typeId", "0", "data", me.pifudata, "gold", me.gold + "", "level", me.level + "")));
            On(e_basePlayerMsg.e_changeName, (s, me, jo) =>
            {
                string name = (Str(jo, "name") ?? string.Empty).Trim();
                if (name == string.Empty) { Error(s, e_basePlayerMsg.e_changeName, "名字不能为空"); return; }
                foreach (PlayerAccount o in m_accounts.Values)
                    if (o != me && o.name == name) { Error(s, e_basePlayerMsg.e_changeName, "名字已存在"); return; }
                me.name = name;
                Reply(s, e_basePlayerMsg.e_changeName, J("data", name));
            });
            On(e_basePlayerMsg.e_touxiang, (s, me, jo) =>
            {
                me.touxiang = Str(jo, "touxiang") ?? string.Empty;
                Reply(s, e_basePlayerMsg.e_touxiang, J("data", me.touxiang));
            });
            On(e_basePlayerMsg.e_bug, (s, me, jo) =>
            {
                string text = Str(jo, "data") ?? string.Empty;
                if (text.Trim() == string.Empty) { Error(s, e_basePlayerMsg.e_bug, "内容为空"); return; }
                m_bugs.Add(me.playid + ": " + text);
                Log("bug report from " + me.playid + ": " + text);
                Reply(s, e_basePlayerMsg.e_bug, J("data", m_bugs.Count + ""));
            });
        }

        int YuekaDays(PlayerAccount a)
        {
            return Math.Max(0, (int)Math.Ceiling((a.yuekaEnd - DateTime.Today).TotalDays));
        }

        /// <summary>Quick login: the account of this device id, made on first use.</summary>
        void SpeedLogin(PlayerSession s, PlayerAccount me, JObject jo)
        {
            string devid = Str(jo, "devid");
            if (string.IsNullOrEmpty(devid)) { Error(s, e_basePlayerMsg.e_yx_speedlogin, "设备号为空"); return; }
            PlayerAccount a;
            if (!m_byDevid.TryGetValue(devid, out a))
            {
                a = NewAccount();
                a.devid = devid;
                m_byDevid[devid] = a;
                Log("new account " + a.playid + " for device " + devid);
            }
            JObject r = LoginAs(s, a);
            r["playerId"] = a.playid + "";
            Reply(s, e_basePlayerMsg.e_yx_speedlogin, r);
        }

        void EmailLogin(PlayerSession s, PlayerAccount me, JObject jo)
        {
            string email = Str(jo, "youxiang") ?? string.Empty;
            PlayerAccount a;
            if (!m_byEmail.TryGetValue(email, out a)) { Error(s, e_basePlayerMsg.e_loginaccmima, "账号不存在"); return; }
            if (a.password != Str(jo, "mima")) { Error(s, e_basePlayerMsg.e_loginaccmima, "密码错误"); return; }
            JObject r = LoginAs(s, a);
            r["playid"] = a.playid + "";
            Reply(s, e_basePlayerMsg.e_loginaccmima, r);
        }

        /// <summary>Sends (prints) a verification code for an e-mail address.</summary>
        void SendCode(PlayerSession s, PlayerAccount me, JObject jo)
        {
            string email = (Str(jo, "youxiang") ?? string.Empty).Trim();
            if (!email.Contains("@")) { Error(s, e_basePlayerMsg.e_yanzheng, "邮箱格式不正确"); return; }
            string code = m_random.Next(100000, 1000000).ToString();
            m_codes[email] = code;
            Log("verification code for " + email + ": " + code);
            Reply(s, e_basePlayerMsg.e_yanzheng, J("youxiang", email));
        }

        /// <summary>Checks (and uses up) the code sent to an address; gives the error text or null.</summary>
        string CheckCode(string email, string code)
        {
            string sent;
            if (!m_codes.TryGetValue(email, out sent)) return "请先获取验证码";
            if (sent != code) return "验证码错误";
            m_codes.Remove(email);
            return null;
        }

        void Register(PlayerSession s, PlayerAccount me, JObject jo)
        {
            string email = (Str(jo, "youxiang") ?? string.Empty).Trim(), mima = Str(jo, "mima") ?? string.Empty;
            if (!email.Contains("@")) { Error(s, e_basePlayerMsg.e_yx_zhuce, "邮箱格式不正确"); return; }
            if (mima == string.Empty) { Error(s, e_basePlayerMsg.e_yx_zhuce, "密码不能为空"); return; }
            if (m_byEmail.ContainsKey(email)) { Error(s, e_basePlayerMsg.e_yx_zhuce, "该邮箱已注册"); return; }
            string err = CheckCode(email, Str(jo, "yanzhengma"));
            if (err != null) { Error(s, e_basePlayerMsg.e_yx_zhuce, err); return; }
            PlayerAccount a = NewAccount();
            a.email = email;
            a.password = mima;
            m_byEmail[email] = a;
            Log("new account " + a.playid + " for " + email);
            Reply(s, e_basePlayerMsg.e_yx_zhuce, J("youxiang", email));
        }

        void ForgotPassword(PlayerSession s, PlayerAccount me, JObject jo)
        {
            string email = (Str(jo, "youxiang") ?? string.Empty).Trim();
            PlayerAccount a;
            if (!m_byEmail.TryGetValue(email, out a)) { Error(s, e_basePlayerMsg.e_yx_wangji, "该邮箱未注册"); return; }
            string err = CheckCode(email, Str(jo, "yanzhengma"));
            if (err != null) { Error(s, e_basePlayerMsg.e_yx_wangji, err); return; }
            Log("password of " + email + ": " + a.password);
            Reply(s, e_basePlayerMsg.e_yx_wangji, J("youxiang", email));
        }

        /// <summary>Binds an e-mail and password to the logged-in (device) account.</summary>
        void Bind(PlayerSession s, PlayerAccount me, JObject jo)
        {
            string email = (Str(jo, "youxiang") ?? string.Empty).Trim(), mima = Str(jo, "mima") ?? string.Empty;
            if (me.email != null) { Error(s, e_basePlayerMsg.e_weixinbangding, "已绑定邮箱"); return; }
            if (!email.Contains("@")) { Error(s, e_basePlayerMsg.e_weixinbangding, "邮箱格式不正确"); return; }
            if (mima == string.Empty) { Error(s, e_basePlayerMsg.e_weixinbangding, "密码不能为空"); return; }
            if (m_byEmail.ContainsKey(email)) { Error(s, e_basePlayerMsg.e_weixinbangding, "该邮箱已注册"); return; }
            string err = CheckCode(email, Str(jo, "yanzhengma"));
            if (err != null) { Error(s, e_basePlayerMsg.e_weixinbangding, err); return; }
            me.email = email;
            me.password = mima;
            m_byEmail[email] = me;
            Reply(s, e_basePlayerMsg.e_weixinbangding, J("youxiang", email));
        }

        PlayerAccount NewAccount()
        {
            PlayerAccount a = new PlayerAccount { playid = m_nextPlayid++ };
            a.name = "游客" + a.playid;
            m_accounts[a.playid] = a;
            return a;
        }

        /// <summary>Logs a session into an account (kicking another session of it) and gives the profile fields.</summary>
        JObject LoginAs(PlayerSession s, PlayerAccount a)
        {
            if (s.acc != null && s.acc != a) Logout(s);
            PlayerSession other;
            if (m_online.TryGetValue(a.playid, out other) && other != s)
            {
                other.kicked = true;
                other.acc = null;
                SendTo(other.peer, (int)e_basePlayerMsg.e_heart, J("errormsg", KickText));
                Log("account " + a.playid + " logged in elsewhere: first connection kicked");
            }
            s.acc = a;
            s.kicked = false;
            m_online[a.playid] = s;
            a.loginid = Guid.NewGuid().ToString("N");
            RefreshDay(a);
            string chuci = a.logged ? "1" : "0";
            a.logged = true;
            return J("level", a.level, "exp", a.exp, "name", a.name, "gold", a.gold, "loginid", a.loginid, "chuci", chuci,
                     "touxiang", a.touxiang, "pifudata", a.pifudata, "tili", a.tili + "", "buy_tili", a.buy_tili + "",
                     "LimitTili", a.LimitTili + "", "_4v4score", a.score4v4 + "");
        }

        /// <summary>A new day refills the free stamina and the share/ad rewards.</summary>
        void RefreshDay(PlayerAccount a)
        {
            if (a.tiliDay != DateTime.Today)
            {
                a.tili = Math.Max(a.tili, MaxTili);
                a.tiliDay = DateTime.Today;
            }
            if (a.rewardDay != DateTime.Today)
            {
                a.shareCount = a.adCount = 0;
                a.rewardDay = DateTime.Today;
            }
        }
    }
}
