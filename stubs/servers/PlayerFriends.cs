// Stand-in for the game's login server, player channel: friends, friend requests, blacklist, follow, chat, fight invites (pushed to the other connected client) and referral.
using System.Collections.Generic;
using MasterServer;
using Newtonsoft.Json.Linq;

namespace Servers
{
    public sealed partial class LoginServer
    {
        partial void RegisterFriends()
        {
            On(e_basePlayerMsg.e_basemsg_update, (s, me, jo) => Reply(s, e_basePlayerMsg.e_basemsg_update, FriendLists(me)));
            On(e_basePlayerMsg.e_basemsg_search, (s, me, jo) =>
            {
                PlayerAccount o = FindByIdOrName(Str(jo, "otherid"));
                if (o == null) { Error(s, e_basePlayerMsg.e_basemsg_search, "玩家不存在"); return; }
                if (o == me) { Error(s, e_basePlayerMsg.e_basemsg_search, "不能添加自己为好友"); return; }
                Reply(s, e_basePlayerMsg.e_basemsg_search, J("otherid", o.playid + ""));
            });
            On(e_basePlayerMsg.e_basemsg_add, (s, me, jo) =>
            {
                PlayerAccount o = FindAccount(Str(jo, "otherid"));
                if (o == null) { Error(s, e_basePlayerMsg.e_basemsg_add, "玩家不存在"); return; }
                if (o == me) { Error(s, e_basePlayerMsg.e_basemsg_add, "不能添加自己为好友"); return; }
                if (me.friends.Contains(o.playid)) { Error(s, e_basePlayerMsg.e_basemsg_add, "你们已经是好友了"); return; }
                if (!m_online.ContainsKey(o.playid)) { Error(s, e_basePlayerMsg.e_basemsg_add, "对方不在线"); return; }
                if (o.black.Contains(me.playid)) { Error(s, e_basePlayerMsg.e_basemsg_add, "对方拒绝了你的请求"); return; }
                o.requests.Add(me.playid);
                // no data and no error: the other client shows it as a request
                Push(o.playid, e_basePlayerMsg.e_basemsg_add, J("myid", me.playid + "", "name", me.name, "level", me.level + ""));
                Reply(s, e_basePlayerMsg.e_basemsg_add, J("data", "好友请求已发送"));
            });
            On(e_basePlayerMsg.e_basemsg_agree, (s, me, jo) =>
            {
                PlayerAccount o = FindAccount(Str(jo, "otherid"));
                if (o == null || !me.requests.Remove(o.playid)) { Error(s, e_basePlayerMsg.e_basemsg_agree, "好友请求已失效"); return; }
                me.friends.Add(o.playid);
                o.friends.Add(me.playid);
                me.black.Remove(o.playid);
                o.black.Remove(me.playid);
                Reply(s, e_basePlayerMsg.e_basemsg_agree, J("data", "已添加" + o.name + "为好友"));
                Push(o.playid, e_basePlayerMsg.e_basemsg_agree, J("data", me.name + "同意了你的好友请求"));
            });
            On(e_basePlayerMsg.e_basemsg_delete, (s, me, jo) =>
            {
                PlayerAccount o = FindAccount(Str(jo, "otherid"));
                if (o == null || !me.friends.Remove(o.playid)) { Error(s, e_basePlayerMsg.e_basemsg_delete, "不是好友"); return; }
                o.friends.Remove(me.playid);
                Reply(s, e_basePlayerMsg.e_basemsg_delete, J("data", "删除成功"));
                Push(o.playid, e_basePlayerMsg.e_basemsg_underline, J("playid", me.playid + ""));
            });
            On(e_basePlayerMsg.e_basemsg_addBlack, (s, me, jo) =>
            {
                PlayerAccount o = FindAccount(Str(jo, "otherid"));
                if (o == null || o == me) { Error(s, e_basePlayerMsg.e_basemsg_addBlack, "玩家不存在"); return; }
                me.black.Add(o.playid);
                me.friends.Remove(o.playid);
                o.friends.Remove(me.playid);
                Reply(s, e_basePlayerMsg.e_basemsg_addBlack, J("data", "已加入黑名单"));
            });
            On(e_basePlayerMsg.e_basemsg_removeBlack, (s, me, jo) =>
            {
                PlayerAccount o = FindAccount(Str(jo, "otherid"));
                if (o == null || !me.black.Remove(o.playid)) { Error(s, e_basePlayerMsg.e_basemsg_removeBlack, "不在黑名单中"); return; }
                Reply(s, e_basePlayerMsg.e_basemsg_removeBlack, J("data", "已移出黑名单"));
            });
            On(e_basePlayerMsg.e_basemsg_follow, (s, me, jo) =>
            {
                PlayerAccount o = FindAccount(Str(jo, "otherid"));
                if (o == null || !m_online.ContainsKey(o.playid)) { Error(s, e_basePlayerMsg.e_basemsg_follow, "好友不在线"); return; }
                RoomHost rs = RoomOf(o.playid);
                Room4v4 r = RoomOf4v4(o.playid);
                if (rs != null)
                    Reply(s, e_basePlayerMsg.e_basemsg_follow, J("data", rs.mima != string.Empty ? "mimayanzheng_fight" : "success_fight", "id", rs.id + ""));
                else if (r != null)
                    Reply(s, e_basePlayerMsg.e_basemsg_follow, J("data", r.mima != string.Empty ? "mimayanzheng_4v4" : "success_4v4", "id", r.server.id + ""));
                else
                    Error(s, e_basePlayerMsg.e_basemsg_follow, "好友不在房间中");
            });
            On(e_basePlayerMsg.e_basemsg_invitefight, (s, me, jo) =>
            {
                PlayerAccount o = FindAccount(Str(jo, "friendid"));
                RoomHost rs = RoomOf(me.playid);
                if (rs == null) { Error(s, e_basePlayerMsg.e_basemsg_invitefight, "你不在房间中"); return; }
                if (o == null || !m_online.ContainsKey(o.playid)) { Error(s, e_basePlayerMsg.e_basemsg_invitefight, "对方不在线"); return; }
                if (o.black.Contains(me.playid)) { Error(s, e_basePlayerMsg.e_basemsg_invitefight, "对方拒绝了你的邀请"); return; }
                Push(o.playid, e_basePlayerMsg.e_basemsg_invitefight, J("data", "invite", "roomid", rs.id + "", "mima", rs.mima, "name", me.name));
                Reply(s, e_basePlayerMsg.e_basemsg_invitefight, J("data2", o.playid + ""));
            });
            On(e_basePlayerMsg.e_basemsg_chat, (s, me, jo) =>
            {
                PlayerAccount o = FindAccount(Str(jo, "otherid"));
                if (o == null || !m_online.ContainsKey(o.playid)) { Error(s, e_basePlayerMsg.e_basemsg_chat, "对方不在线"); return; }
                if (o.black.Contains(me.playid)) { Error(s, e_basePlayerMsg.e_basemsg_chat, "对方已将你拉黑"); return; }
                // the sender shows his own line; only the friend gets it
                Push(o.playid, e_basePlayerMsg.e_basemsg_chat, J("playid", me.playid + "", "content", Str(jo, "content") ?? string.Empty));
            });
            On(e_basePlayerMsg.e_basemsg_underline, (s, me, jo) => NotifyFriends(me));

            // referral
            On(e_basePlayerMsg.e_basemsg_inviteplayer, (s, me, jo) =>
            {
                PlayerAccount o = FindByIdOrName(Str(jo, "otheracc"));
                if (o == null) { Error(s, e_basePlayerMsg.e_basemsg_inviteplayer, "账号不存在"); return; }
                if (o == me) { Error(s, e_basePlayerMsg.e_basemsg_inviteplayer, "不能填写自己"); return; }
                if (me.inviter != 0) { Error(s, e_basePlayerMsg.e_basemsg_inviteplayer, "你已经填写过邀请人"); return; }
                me.inviter = o.playid;
                o.invitees.Add(me.playid);
                me.gold += 100;
                Reply(s, e_basePlayerMsg.e_basemsg_inviteplayer, J("data", J("gold", 100)));
            });
            On(e_basePlayerMsg.e_basemsg_awardplayer, (s, me, jo) =>
            {
                JArray list = new JArray();
                foreach (int id in me.invitees)
                {
                    PlayerAccount a = m_accounts[id];
                    list.Add(J("acc", a.name, "level", a.level, "isOnline", m_online.ContainsKey(id), "flag", a.level >= InviteLevel));
                }
                Reply(s, e_basePlayerMsg.e_basemsg_awardplayer, J("data", list));
            });
            On(e_basePlayerMsg.e_basemsg_inviteOfinfo, (s, me, jo) =>
                Reply(s, e_basePlayerMsg.e_basemsg_inviteOfinfo, J("data", J("lingqu", new JArray(me.claimedTiers.ToArray())))));
            On(e_basePlayerMsg.e_basemsg_inviteOfgetAward, (s, me, jo) =>
            {
                // tier n: n invitees who reached InviteLevel give n x 100 gold, once
                int n = Int(jo, "renshu");
                int qualified = 0;
                foreach (int id in me.invitees) if (m_accounts[id].level >= InviteLevel) qualified++;
                if (n <= 0) { Error(s, e_basePlayerMsg.e_basemsg_inviteOfgetAward, "奖励不存在"); return; }
                if (me.claimedTiers.Contains(n)) { Error(s, e_basePlayerMsg.e_basemsg_inviteOfgetAward, "奖励已领取"); return; }
                if (qualified < n) { Error(s, e_basePlayerMsg.e_basemsg_inviteOfgetAward, "邀请人数不足"); return; }
                me.claimedTiers.Add(n);
                me.gold += n * 100;
                Reply(s, e_basePlayerMsg.e_basemsg_inviteOfgetAward, J("data", J("gold", n * 100)));
            });
            On(e_basePlayerMsg.e_basemsg_isinvite, (s, me, jo) =>
            {
                PlayerAccount o;
                if (me.inviter == 0 || !m_accounts.TryGetValue(me.inviter, out o)) { Error(s, e_basePlayerMsg.e_basemsg_isinvite, "没有邀请人"); return; }
                Reply(s, e_basePlayerMsg.e_basemsg_isinvite, J("data", o.name));
            });
        }

        /// <summary>An account by play id, e-mail or name.</summary>
        PlayerAccount FindByIdOrName(string key)
        {
            if (string.IsNullOrWhiteSpace(key)) return null;
            key = key.Trim();
            PlayerAccount a = FindAccount(key);
            if (a != null) return a;
            if (m_byEmail.TryGetValue(key, out a)) return a;
            foreach (PlayerAccount o in m_accounts.Values)
                if (o.name == key) return o;
            return null;
        }

        bool InFight(int playid) { return RoomOf(playid) != null || RoomOf4v4(playid) != null; }

        /// <summary>The six lists updateFriendList reads, each a JSON string of [{playid, name, index(level)}].</summary>
        JObject FriendLists(PlayerAccount me)
        {
            JArray ff = new JArray(), fu = new JArray(), fb = new JArray(), bf = new JArray(), bu = new JArray(), bb = new JArray();
            Fill(me.friends, ff, fu, fb);
            Fill(me.black, bf, bu, bb);
            return J("friendonlinefreelist", ff.ToString(Newtonsoft.Json.Formatting.None), "friendunderlist", fu.ToString(Newtonsoft.Json.Formatting.None),
                     "friendonlinefightlist", fb.ToString(Newtonsoft.Json.Formatting.None), "blackonlinefreelist", bf.ToString(Newtonsoft.Json.Formatting.None),
                     "blackunderlist", bu.ToString(Newtonsoft.Json.Formatting.None), "blackonlinefightList", bb.ToString(Newtonsoft.Json.Formatting.None));
        }

        void Fill(HashSet<int> ids, JArray free, JArray offline, JArray fight)
        {
            List<int> sorted = new List<int>(ids);
            sorted.Sort();
            foreach (int id in sorted)
            {
                PlayerAccount a;
                if (!m_accounts.TryGetValue(id, out a)) continue;
                JObject f = J("playid", id + "", "name", a.name, "index", a.level);
                if (!m_online.ContainsKey(id)) offline.Add(f);
                else if (InFight(id)) fight.Add(f);
                else free.Add(f);
            }
        }

        /// <summary>Tells the connected players who list this one (friends, or who blacklisted him) to refresh.</summary>
        partial void NotifyFriends(PlayerAccount a)
        {
            foreach (PlayerSession o in m_online.Values)
                if (o.acc != null && o.acc != a && (o.acc.friends.Contains(a.playid) || o.acc.black.Contains(a.playid)))
                    SendTo(o.peer, (int)e_basePlayerMsg.e_basemsg_underline, J("playid", a.playid + ""));
        }
    }
}
