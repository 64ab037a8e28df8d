// Stand-in for the game's login server: the room-server channel (e_baseMsg), through which daluandou room servers get their id, log in and register their room.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Servers
{
    public sealed partial class LoginServer
    {
        readonly Dictionary<IChannelPeer, RoomHost> m_roomServerPeers = new Dictionary<IChannelPeer, RoomHost>();

        void ToRoomServer(RoomHost rs, e_baseMsg type, JObject jo) { SendTo(rs.peer, (int)type, jo); }

        void RoomServerText(IChannelPeer peer, JObject jo)
        {
            e_baseMsg type = (e_baseMsg)Int(jo, "type", -1);
            RoomHost rs;
            m_roomServerPeers.TryGetValue(peer, out rs);
            switch (type)
            {
                case e_baseMsg.e_basemsg_GetServerID:
                    if (rs == null)
                    {
                        rs = new RoomHost { id = m_nextServerId++, peer = peer };
                        m_roomServerPeers[peer] = rs;
                        m_roomServers[rs.id] = rs;
                    }
                    Log("room server " + peer.RemoteIp + " gets id " + rs.id);
                    ToRoomServer(rs, type, J("id", rs.id));
                    return;
            }
            if (rs == null)
            {
                // a room server that got its id on an earlier connection keeps it
                int known = Int(jo, "id", Int(jo, "serverid"));
                RoomHost old;
                if (known > 0 && (!m_roomServers.TryGetValue(known, out old) || !m_roomServerPeers.ContainsKey(old.peer)))
                {
                    rs = new RoomHost { id = known, peer = peer };
                    m_roomServerPeers[peer] = rs;
                    m_roomServers[known] = rs;
                    m_nextServerId = Math.Max(m_nextServerId, known + 1);
                }
            }
            if (rs == null)
            {
                Log("room server without an id sent " + type);
                SendTo(peer, (int)type, J("errormsg", "no server id"));
                return;
            }
            switch (type)
            {
                case e_baseMsg.e_basemsg_login:
                    rs.ip = Str(jo, "ip") ?? peer.RemoteIp;
                    rs.port = Int(jo, "port");
                    Log("room server " + rs.id + " logged in at " + rs.ip + ":" + rs.port);
                    ToRoomServer(rs, type, J("id", rs.id, "data", "ok"));
                    break;
                case e_baseMsg.e_basemsg_heart:
                    ToRoomServer(rs, type, J("serverid", rs.id + ""));
                    break;
                case e_baseMsg.e_basemsg_regRoom:
                    rs.registered = true;
                    Log("room " + rs.id + " registered");
                    ToRoomServer(rs, type, J("roomid", rs.id + ""));
                    ToRoomServer(rs, e_baseMsg.e_basemsg_updataRoom, new JObject());
                    break;
                case e_baseMsg.e_basemsg_unRegroom:
                    if (rs.players.Count > 0)
                    {
                        ToRoomServer(rs, type, J("data", "busy"));
                        break;
                    }
                    UnregisterRoom(rs);
                    ToRoomServer(rs, type, J("data", "ok"));
                    break;
                case e_baseMsg.e_basemsg_AddPlayer:
                {
                    int playid = Int(jo, "playid");
                    SetPlayerRoom(playid, rs);
                    PlayerAccount a;
                    m_accounts.TryGetValue(playid, out a);
                    ToRoomServer(rs, type, J("playid", playid, "level", a == null ? 1 : a.level, "exp", a == null ? 0 : a.exp, "gold", a == null ? 0 : a.gold));
                    break;
                }
                case e_baseMsg.e_basemsg_playexitRoom:
                {
                    int playid = Int(jo, "playid");
                    rs.players.Remove(playid);
                    RoomEmptied(rs);
                    ToRoomServer(rs, type, J("playid", playid, "data", "ok"));
                    break;
                }
                case e_baseMsg.e_basemsg_FightReward:
                {
                    int playid = Int(jo, "playid");
                    bool iswin = jo["iswin"] != null && jo["iswin"].Type == JTokenType.Boolean ? (bool)jo["iswin"] : Str(jo, "iswin") == "True";
                    PlayerAccount a;
                    if (!m_accounts.TryGetValue(playid, out a))
                    {
                        // nothing stored for him: nothing gained
                        ToRoomServer(rs, type, J("playerid", playid, "level", 1, "curexp", 0, "gold", 0, "addgold", 0, "addexp", 0));
                        break;
                    }
                    // plain rule: a win gives 20 exp and 10 gold, a loss 10 and 5; each level needs level x 100 exp
                    int addexp = iswin ? 20 : 10, addgold = iswin ? 10 : 5;
                    a.gold += addgold;
                    a.exp += addexp;
                    while (a.exp >= a.level * 100) { a.exp -= a.level * 100; a.level++; }
                    Log("player " + playid + (iswin ? " won" : " lost") + ": +" + addgold + " gold, +" + addexp + " exp (now " + a.gold + " gold, level " + a.level + ")");
                    ToRoomServer(rs, type, J("playerid", playid, "level", a.level, "curexp", a.exp, "gold", a.gold, "addgold", addgold, "addexp", addexp));
                    break;
                }
                case e_baseMsg.e_basemsg_updataRoom:
                {
                    // the room's answer to the poll: one property per player, named by his id
                    HashSet<int> now = new HashSet<int>();
                    foreach (JProperty p in jo.Properties())
                    {
                        int id;
                        if (int.TryParse(p.Name, out id)) now.Add(id);
                    }
                    foreach (int id in new List<int>(rs.players))
                        if (!now.Contains(id)) rs.players.Remove(id);
                    foreach (int id in now) SetPlayerRoom(id, rs);
                    RoomEmptied(rs);
                    break;
                }
                case e_baseMsg.e_basemsg_updataPlay:
                    ToRoomServer(rs, type, J("roomid", rs.id + ""));
                    break;
                default:
                    Log("room server " + rs.id + ": no handler for " + type);
                    break;
            }
        }

        void RoomServerClose(IChannelPeer peer)
        {
            RoomHost rs;
            if (!m_roomServerPeers.TryGetValue(peer, out rs)) return;
            m_roomServerPeers.Remove(peer);
            m_roomServers.Remove(rs.id);
            Log("room server " + rs.id + " gone");
        }

        /// <summary>Records that a player is in this room (and in no other).</summary>
        void SetPlayerRoom(int playid, RoomHost rs)
        {
            foreach (RoomHost o in m_roomServers.Values)
                if (o != rs) o.players.Remove(playid);
            rs.players.Add(playid);
        }

        /// <summary>The room whose server reported this player, or null.</summary>
        RoomHost RoomOf(int playid)
        {
            foreach (RoomHost o in m_roomServers.Values)
                if (o.registered && o.players.Contains(playid)) return o;
            return null;
        }

        /// <summary>A room nobody is in any more goes back to free: its name and password are dropped.</summary>
        void RoomEmptied(RoomHost rs)
        {
            // a created room is kept a minute for its creator to arrive
            if (rs.players.Count > 0 || rs.name == string.Empty || (DateTime.Now - rs.createdAt).TotalSeconds < 60) return;
            rs.name = rs.mima = rs.touxiang = string.Empty;
            rs.maxplaysize = 8;
            ToRoomServer(rs, e_baseMsg.e_basemsg_maxplaysize, J("maxplaysize", rs.maxplaysize));
        }

        void UnregisterRoom(RoomHost rs)
        {
            rs.registered = false;
            rs.name = rs.mima = rs.touxiang = string.Empty;
            Log("room " + rs.id + " unregistered");
        }

        /// <summary>The room poll: each registered room reports its players.</summary>
        void PollRooms()
        {
            foreach (RoomHost rs in m_roomServers.Values)
                if (rs.registered) ToRoomServer(rs, e_baseMsg.e_basemsg_updataRoom, new JObject());
        }
    }
}
