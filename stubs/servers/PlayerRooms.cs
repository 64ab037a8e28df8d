// Stand-in for the game's login server, player channel: the free-for-all (daluandou) rooms that room servers registered — list, quick match, create, find, switch, leave, still-in-room.
using System;
using System.Collections.Generic;
using MasterServer;
using Newtonsoft.Json.Linq;

namespace Servers
{
    public sealed partial class LoginServer
    {
        partial void RegisterRooms()
        {
            On(e_basePlayerMsg.e_getroomlist, (s, me, jo) =>
            {
                JObject data = new JObject();
                foreach (RoomHost rs in OpenRooms())
                    data[rs.id + ""] = J("name", RoomName(rs), "roomid", rs.id + "", "playerSize", rs.players.Count, "touxiang", rs.touxiang,
                                         "MasterIp", rs.ip, "MasterPort", rs.port + "", "maxplaysize", rs.maxplaysize);
                if (data.Count == 0) { Error(s, e_basePlayerMsg.e_getroomlist, "没有房间!"); return; }
                Reply(s, e_basePlayerMsg.e_getroomlist, J("data", data));
            });
            On(e_basePlayerMsg.e_refashroomlist, (s, me, jo) => Reply(s, e_basePlayerMsg.e_refashroomlist, J("data", OpenRooms().Count + "")));
            On(e_basePlayerMsg.e_pipei, (s, me, jo) =>
            {
                RoomHost rs = MatchRoom(Str(jo, "roomId"), null);
                if (rs == null) { Error(s, e_basePlayerMsg.e_pipei, "没有可加入的房间"); return; }
                if (rs.touxiang == string.Empty) rs.touxiang = Str(jo, "touxiang") ?? string.Empty;
                Reply(s, e_basePlayerMsg.e_pipei, RoomAddress(rs));
            });
            On(e_basePlayerMsg.e_qiehuanRoom, (s, me, jo) =>
            {
                RoomHost rs = MatchRoom(null, Str(jo, "roomId"));
                if (rs == null) { Error(s, e_basePlayerMsg.e_qiehuanRoom, "没有其他房间"); return; }
                if (rs.touxiang == string.Empty) rs.touxiang = Str(jo, "touxiang") ?? string.Empty;
                Reply(s, e_basePlayerMsg.e_qiehuanRoom, RoomAddress(rs));
            });
            On(e_basePlayerMsg.e_createRoom, (s, me, jo) =>
            {
                RoomHost rs = null;
                foreach (RoomHost o in OpenRooms())
                    if (o.players.Count == 0 && o.name == string.Empty) { rs = o; break; }
                if (rs == null) { Error(s, e_basePlayerMsg.e_createRoom, "没有空闲的房间"); return; }
                rs.name = Str(jo, "roomname") ?? string.Empty;
                if (rs.name.Trim() == string.Empty) rs.name = "房间" + rs.id;
                rs.mima = Str(jo, "mima") ?? string.Empty;
                rs.touxiang = Str(jo, "touxiang") ?? string.Empty;
                rs.maxplaysize = Math.Max(2, Math.Min(8, Int(jo, "maxplaysize", 8)));
                rs.createdAt = DateTime.Now;
                ToRoomServer(rs, e_baseMsg.e_basemsg_maxplaysize, J("maxplaysize", rs.maxplaysize));
                Reply(s, e_basePlayerMsg.e_createRoom, RoomAddress(rs));
            });
            On(e_basePlayerMsg.e_findRoom, (s, me, jo) =>
            {
                RoomHost rs = FindRoom(Str(jo, "roomid"));
                if (rs == null) { Error(s, e_basePlayerMsg.e_findRoom, "房间不存在"); return; }
                if (rs.mima != string.Empty && rs.mima != Str(jo, "mima")) { Error(s, e_basePlayerMsg.e_findRoom, "密码错误"); return; }
                if (rs.players.Count >= rs.maxplaysize && !rs.players.Contains(me.playid)) { Error(s, e_basePlayerMsg.e_findRoom, "房间已满"); return; }
                Reply(s, e_basePlayerMsg.e_findRoom, J("roomname", RoomName(rs), "roomid", rs.id + "", "MasterIp", rs.ip, "MasterPort", rs.port + "",
                                                       "playsize", rs.players.Count, "touxiang", rs.touxiang));
            });
            On(e_basePlayerMsg.e_outRoom, (s, me, jo) =>
            {
                RoomHost rs = RoomOf(me.playid);
                if (rs != null) { rs.players.Remove(me.playid); RoomEmptied(rs); }
                Reply(s, e_basePlayerMsg.e_outRoom, J("roomid", rs == null ? string.Empty : rs.id + ""));
            });
            On(e_basePlayerMsg.e_isInRoom, (s, me, jo) =>
            {
                RoomHost rs = FindRoom(Str(jo, "roomid"));
                Reply(s, e_basePlayerMsg.e_isInRoom, J("have", rs != null && rs.players.Contains(me.playid) ? "1" : "0"));
            });
        }

        /// <summary>Registered rooms whose server has logged in (so its address is known), by id.</summary>
        List<RoomHost> OpenRooms()
        {
            List<RoomHost> list = new List<RoomHost>();
            foreach (RoomHost rs in m_roomServers.Values)
                if (rs.registered && rs.port != 0) list.Add(rs);
            list.Sort((a, b) => a.id.CompareTo(b.id));
            return list;
        }

        RoomHost FindRoom(string roomid)
        {
            int id;
            RoomHost rs;
            if (roomid != null && int.TryParse(roomid, out id) && m_roomServers.TryGetValue(id, out rs) && rs.registered && rs.port != 0) return rs;
            return null;
        }

        static string RoomName(RoomHost rs) { return rs.name == string.Empty ? "房间" + rs.id : rs.name; }

        /// <summary>Quick match: the asked room if it can be joined, else the fullest joinable room without a password.</summary>
        RoomHost MatchRoom(string wanted, string notThis)
        {
            RoomHost best = null;
            foreach (RoomHost rs in OpenRooms())
            {
                if (rs.mima != string.Empty || rs.players.Count >= rs.maxplaysize || rs.id + "" == notThis) continue;
                if (rs.id + "" == wanted) return rs;
                if (best == null || rs.players.Count > best.players.Count) best = rs;
            }
            return best;
        }

        /// <summary>The reply that sends a player to a room: the room server's own address.</summary>
        static JObject RoomAddress(RoomHost rs)
        {
            return J("roomid", rs.id + "", "MasterServerIp", rs.ip, "MasterServerPort", rs.port + "");
        }
    }
}
