// Stand-in for the game's login server, player channel: the 4v4 lobby — rooms on the registered 4v4 servers, with seats, owner, ready flags, chat; score.
using System;
using System.Collections.Generic;
using MasterServer;
using Newtonsoft.Json.Linq;

namespace Servers
{
    public sealed partial class LoginServer
    {
        partial void Register4v4()
        {
            On(e_basePlayerMsg.e_4v4getscore, (s, me, jo) => Reply(s, e_basePlayerMsg.e_4v4getscore, J("_4v4score", me.score4v4 + "")));
            On(e_basePlayerMsg.e_4v4getroomlist, (s, me, jo) =>
            {
                JArray list = new JArray();
                foreach (FourServer fs in FourServersById())
                {
                    Room4v4 r = fs.room;
                    if (r == null) continue;
                    // the list only tells whether a room is locked, not its password
                    list.Add(J("id", fs.id + "", "name", r.name, "playerSize", Seated(r), "touxiang", r.touxiang,
                               "mima", r.mima == string.Empty ? string.Empty : "*", "isfight", r.isfight));
                }
                Reply(s, e_basePlayerMsg.e_4v4getroomlist, J("data", list));
            });
            On(e_basePlayerMsg.e_4v4createroom, (s, me, jo) =>
            {
                FourServer fs = FreeFourServer();
                if (fs == null) { Error(s, e_basePlayerMsg.e_4v4createroom, "没有空闲的4v4服务器"); return; }
                Room4v4 r = CreateRoom4v4(fs, me, Str(jo, "roomname"), Str(jo, "mima"), Str(jo, "touxiang"));
                Reply(s, e_basePlayerMsg.e_4v4createroom, J("data", RoomInfo4v4(r)));
            });
            On(e_basePlayerMsg.e_4v4enterroom, (s, me, jo) =>
            {
                Room4v4 r = Find4v4(Str(jo, "roomid"));
                string err = CanEnter(r, me);
                if (err != null) { Error(s, e_basePlayerMsg.e_4v4enterroom, err); return; }
                if (r.mima != string.Empty && SeatOf(r, me.playid) < 0)
                {
                    // a string data asks the client for the password (then SearchRoom)
                    Reply(s, e_basePlayerMsg.e_4v4enterroom, J("data", "mima", "id", r.server.id + ""));
                    return;
                }
                Seat(r, me);
                Reply(s, e_basePlayerMsg.e_4v4enterroom, J("data", RoomInfo4v4(r)));
            });
            On(e_basePlayerMsg.e_4v4searchroom, (s, me, jo) =>
            {
                string key = Str(jo, "roomid") ?? string.Empty;
                Room4v4 r = Find4v4(key);
                if (r == null)
                    foreach (FourServer fs in FourServersById())
                        if (fs.room != null && fs.room.name == key) { r = fs.room; break; }
                string err = CanEnter(r, me);
                if (err == null && r.mima != string.Empty && r.mima != (Str(jo, "mima") ?? string.Empty) && SeatOf(r, me.playid) < 0) err = "密码错误";
                if (err != null) { Error(s, e_basePlayerMsg.e_4v4searchroom, err); return; }
                Seat(r, me);
                Reply(s, e_basePlayerMsg.e_4v4searchroom, J("data", RoomInfo4v4(r)));
            });
            On(e_basePlayerMsg.e_4v4pipei, (s, me, jo) =>
            {
                Room4v4 best = null;
                foreach (FourServer fs in FourServersById())
                {
                    Room4v4 r = fs.room;
                    if (r == null || r.isfight || r.mima != string.Empty || Seated(r) >= 8) continue;
                    if (best == null || Seated(r) > Seated(best)) best = r;
                }
                if (best == null)
                {
                    // nobody is waiting: open a room on a free server
                    FourServer fs = FreeFourServer();
                    if (fs == null) { Error(s, e_basePlayerMsg.e_4v4pipei, "没有可加入的房间"); return; }
                    best = CreateRoom4v4(fs, me, null, null, Str(jo, "touxiang"));
                }
                else Seat(best, me);
                Reply(s, e_basePlayerMsg.e_4v4pipei, J("data", RoomInfo4v4(best)));
            });
            On(e_basePlayerMsg.e_4v4roominfo, (s, me, jo) =>
            {
                Room4v4 r = Find4v4(Str(jo, "roomid"));
                if (r == null) { Error(s, e_basePlayerMsg.e_4v4roominfo, "房间不存在"); return; }
                Reply(s, e_basePlayerMsg.e_4v4roominfo, J("data", RoomInfo4v4(r)));
            });
            On(e_basePlayerMsg.e_4v4outwaiting, (s, me, jo) =>
            {
                Room4v4 r = RoomOf4v4(me.playid);
                if (r != null) LeaveSeat(r, me.playid);
                Reply(s, e_basePlayerMsg.e_4v4outwaiting, J("roomid", r == null ? string.Empty : r.server.id + ""));
            });
            On(e_basePlayerMsg.e_4v4readgo, (s, me, jo) =>
            {
                Room4v4 r = RoomOf4v4(me.playid);
                if (r == null) { Error(s, e_basePlayerMsg.e_4v4readgo, "你不在房间中"); return; }
                if (r.isfight) { Error(s, e_basePlayerMsg.e_4v4readgo, "游戏已开始"); return; }
                int pos = SeatOf(r, me.playid);
                r.ready[pos] = !r.ready[pos];
                Broadcast4v4(r, e_basePlayerMsg.e_4v4readgo, J("data", RoomInfo4v4(r)));
            });
            On(e_basePlayerMsg.e_4v4startgame, (s, me, jo) =>
            {
                Room4v4 r = RoomOf4v4(me.playid);
                if (r == null) { Error(s, e_basePlayerMsg.e_4v4startgame, "你不在房间中"); return; }
                if (r.owner != me.playid) { Error(s, e_basePlayerMsg.e_4v4startgame, "只有房主可以开始游戏"); return; }
                for (int i = 0; i < 8; i++)
                    if (r.seats[i] != 0 && r.seats[i] != r.owner && !r.ready[i]) { Error(s, e_basePlayerMsg.e_4v4startgame, "还有玩家没有准备"); return; }
                r.isfight = true;
                Reply(s, e_basePlayerMsg.e_4v4startgame, J("data", r.server.id + ""));
            });
            On(e_basePlayerMsg.e_4v4roomchat, (s, me, jo) =>
            {
                Room4v4 r = RoomOf4v4(me.playid);
                if (r == null) { Error(s, e_basePlayerMsg.e_4v4roomchat, "你不在房间中"); return; }
                Broadcast4v4(r, e_basePlayerMsg.e_4v4roomchat, J("name", Str(jo, "name") ?? me.name, "content", Str(jo, "content") ?? string.Empty, "playid", me.playid + ""));
            });
            On(e_basePlayerMsg.e_4v4tiren, (s, me, jo) =>
            {
                Room4v4 r = RoomOf4v4(me.playid);
                if (r == null) { Error(s, e_basePlayerMsg.e_4v4tiren, "你不在房间中"); return; }
                if (r.owner != me.playid) { Error(s, e_basePlayerMsg.e_4v4tiren, "只有房主可以踢人"); return; }
                PlayerAccount other = FindAccount(Str(jo, "otherid"));
                if (other == null || other == me || SeatOf(r, other.playid) < 0) { Error(s, e_basePlayerMsg.e_4v4tiren, "该玩家不在房间中"); return; }
                r.ready[SeatOf(r, other.playid)] = false;
                r.seats[SeatOf(r, other.playid)] = 0;
                // the kicked player finds his own id in otherid; the others get the room
                JObject msg = J("otherid", other.playid + "", "data", RoomInfo4v4(r));
                Push(other.playid, e_basePlayerMsg.e_4v4tiren, msg);
                Broadcast4v4(r, e_basePlayerMsg.e_4v4tiren, msg);
            });
            On(e_basePlayerMsg.e_4v4changeower, (s, me, jo) =>
            {
                Room4v4 r = Find4v4(Str(jo, "roomid")) ?? RoomOf4v4(me.playid);
                int from = r == null ? -1 : SeatOf(r, me.playid), pos = Int(jo, "pos", -1);
                if (from < 0) { Error(s, e_basePlayerMsg.e_4v4changeower, "你不在房间中"); return; }
                if (pos < 0 || pos >= 8 || r.seats[pos] != 0) { Error(s, e_basePlayerMsg.e_4v4changeower, "该位置已有人"); return; }
                r.seats[pos] = me.playid;
                r.ready[pos] = r.ready[from];
                r.seats[from] = 0;
                r.ready[from] = false;
                Broadcast4v4(r, e_basePlayerMsg.e_4v4changeower, J("data", RoomInfo4v4(r)));
            });
            On(e_basePlayerMsg.e_4v4changesecret, (s, me, jo) =>
            {
                Room4v4 r = RoomOf4v4(me.playid);
                if (r == null) { Error(s, e_basePlayerMsg.e_4v4changesecret, "你不在房间中"); return; }
                if (r.owner != me.playid) { Error(s, e_basePlayerMsg.e_4v4changesecret, "只有房主可以修改房间"); return; }
                string name = Str(jo, "roomname") ?? string.Empty;
                if (name.Trim() != string.Empty) r.name = name;
                r.mima = Str(jo, "mima") ?? string.Empty;
                Broadcast4v4(r, e_basePlayerMsg.e_4v4changesecret, J("data", RoomInfo4v4(r)));
            });
            On(e_basePlayerMsg.e_4v4playexit, (s, me, jo) =>
            {
                Room4v4 r = Find4v4(Str(jo, "roomid")) ?? RoomOf4v4(me.playid);
                if (r != null) LeaveSeat(r, me.playid);
                Reply(s, e_basePlayerMsg.e_4v4playexit, J("data", "exitSuccess"));
            });
            On(e_basePlayerMsg.e_4v4tryagain, (s, me, jo) =>
            {
                Room4v4 r = Find4v4(Str(jo, "roomid"));
                if (r == null) { Error(s, e_basePlayerMsg.e_4v4tryagain, "房间已解散"); return; }
                if (SeatOf(r, me.playid) < 0 && Seated(r) >= 8) { Error(s, e_basePlayerMsg.e_4v4tryagain, "房间已满"); return; }
                r.isfight = false;
                Seat(r, me);
                Reply(s, e_basePlayerMsg.e_4v4tryagain, J("data", J("ip", r.server.ip, "port", r.server.port, "id", r.server.id + "")));
            });
            On(e_basePlayerMsg.e_4v4dissolveroom, (s, me, jo) =>
            {
                // the client registers no handler for this type: the room just goes
                Room4v4 r = Find4v4(Str(jo, "roomid"));
                if (r != null && (r.owner == me.playid || SeatOf(r, me.playid) >= 0 || Seated(r) == 0)) DestroyRoom4v4(r);
            });
            On(e_basePlayerMsg.e_4v4joinfriend, (s, me, jo) =>
            {
                Room4v4 r = RoomOf4v4(me.playid);
                PlayerAccount f = FindAccount(Str(jo, "friendid"));
                if (r == null) { Error(s, e_basePlayerMsg.e_4v4joinfriend, "你不在房间中"); return; }
                if (f == null || !m_online.ContainsKey(f.playid)) { Error(s, e_basePlayerMsg.e_4v4joinfriend, "对方不在线"); return; }
                if (f.black.Contains(me.playid)) { Error(s, e_basePlayerMsg.e_4v4joinfriend, "对方拒绝了你的邀请"); return; }
                Push(f.playid, e_basePlayerMsg.e_4v4joinfriend, J("data", "invite", "roomid", r.server.id + "", "mima", r.mima, "name", me.name));
                Reply(s, e_basePlayerMsg.e_4v4joinfriend, J("data2", f.playid + ""));
            });
        }

        List<FourServer> FourServersById()
        {
            List<FourServer> list = new List<FourServer>(m_fourServers.Values);
            list.Sort((a, b) => a.id.CompareTo(b.id));
            return list;
        }

        FourServer FreeFourServer()
        {
            foreach (FourServer fs in FourServersById())
                if (fs.room == null && fs.port != 0) return fs;
            return null;
        }

        Room4v4 Find4v4(string roomid)
        {
            int id;
            FourServer fs;
            if (roomid != null && int.TryParse(roomid, out id) && m_fourServers.TryGetValue(id, out fs)) return fs.room;
            return null;
        }

        Room4v4 RoomOf4v4(int playid)
        {
            foreach (FourServer fs in m_fourServers.Values)
                if (fs.room != null && SeatOf(fs.room, playid) >= 0) return fs.room;
            return null;
        }

        static int SeatOf(Room4v4 r, int playid)
        {
            for (int i = 0; i < 8; i++) if (r.seats[i] == playid) return i;
            return -1;
        }

        static int Seated(Room4v4 r)
        {
            int n = 0;
            for (int i = 0; i < 8; i++) if (r.seats[i] != 0) n++;
            return n;
        }

        static string CanEnter(Room4v4 r, PlayerAccount me)
        {
            if (r == null) return "房间不存在";
            if (SeatOf(r, me.playid) >= 0) return null;
            if (r.isfight) return "房间正在游戏中";
            if (Seated(r) >= 8) return "房间已满";
            return null;
        }

        Room4v4 CreateRoom4v4(FourServer fs, PlayerAccount me, string name, string mima, string touxiang)
        {
            Room4v4 old = RoomOf4v4(me.playid);
            if (old != null) LeaveSeat(old, me.playid);
            Room4v4 r = new Room4v4 { server = fs, owner = me.playid };
            r.name = string.IsNullOrWhiteSpace(name) ? me.name + "的房间" : name;
            r.mima = mima ?? string.Empty;
            r.touxiang = touxiang ?? me.touxiang;
            fs.room = r;
            r.seats[0] = me.playid;
            Log("4v4 room " + fs.id + " created by " + me.playid);
            return r;
        }

        /// <summary>Seats a player (leaving any other room) on the team with fewer players; the others see the room.</summary>
        void Seat(Room4v4 r, PlayerAccount me)
        {
            if (SeatOf(r, me.playid) >= 0) return;
            Room4v4 old = RoomOf4v4(me.playid);
            if (old != null) LeaveSeat(old, me.playid);
            int blue = 0, red = 0;
            for (int i = 0; i < 8; i++) if (r.seats[i] != 0) { if (i < 4) blue++; else red++; }
            int start = blue <= red ? 0 : 4;
            for (int k = 0; k < 8; k++)
            {
                int i = (start + k) % 8;
                if (r.seats[i] == 0) { r.seats[i] = me.playid; r.ready[i] = false; break; }
            }
            if (r.owner == 0) r.owner = me.playid;
            Broadcast4v4(r, e_basePlayerMsg.e_4v4roominfo, J("data", RoomInfo4v4(r)), me.playid);
        }

        /// <summary>A player leaves his seat: the owner passes on, an empty room goes.</summary>
        partial void LeaveSeat(Room4v4 r, int playid)
        {
            if (r == null) return;
            int pos = SeatOf(r, playid);
            if (pos < 0) return;
            r.seats[pos] = 0;
            r.ready[pos] = false;
            if (Seated(r) == 0) { DestroyRoom4v4(r); return; }
            if (r.owner == playid)
                for (int i = 0; i < 8; i++) if (r.seats[i] != 0) { r.owner = r.seats[i]; break; }
            Broadcast4v4(r, e_basePlayerMsg.e_4v4roominfo, J("data", RoomInfo4v4(r)));
        }

        partial void Leave4v4Waiting(int playid)
        {
            Room4v4 r = RoomOf4v4(playid);
            if (r != null && !r.isfight) LeaveSeat(r, playid);
        }

        partial void DestroyRoom4v4(Room4v4 r)
        {
            if (r.server.room == r) r.server.room = null;
            for (int i = 0; i < 8; i++)
                if (r.seats[i] != 0) Push(r.seats[i], e_basePlayerMsg.e_4v4destroyroom, J("roomid", r.server.id + ""));
            Array.Clear(r.seats, 0, 8);
            Log("4v4 room " + r.server.id + " dissolved");
        }

        /// <summary>Sends a message to every seated player (but one).</summary>
        void Broadcast4v4(Room4v4 r, e_basePlayerMsg type, JObject jo, int except = 0)
        {
            for (int i = 0; i < 8; i++)
                if (r.seats[i] != 0 && r.seats[i] != except) Push(r.seats[i], type, (JObject)jo.DeepClone());
        }

        /// <summary>The room as the client's _4v4RoomInfo: seats, owner and the 4v4 server's address.</summary>
        JObject RoomInfo4v4(Room4v4 r)
        {
            JArray play = new JArray();
            for (int i = 0; i < 8; i++)
            {
                PlayerAccount a;
                if (r.seats[i] == 0 || !m_accounts.TryGetValue(r.seats[i], out a)) continue;
                play.Add(J("playid", a.playid + "", "pos", i, "zhunbei", r.ready[i], "name", a.name, "level", a.level, "touxiang", a.touxiang));
            }
            return J("id", r.server.id + "", "name", r.name, "mima", r.mima, "fangzhu", r.owner + "", "play", play, "ip", r.server.ip, "port", r.server.port);
        }
    }
}
