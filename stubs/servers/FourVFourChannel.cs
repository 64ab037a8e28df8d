// Stand-in for the game's login server: the 4v4 channel (e_baseMsg), through which 4v4 servers log in and store match results against the accounts.
using System;
using System.Collections.Generic;
using MasterServer;
using Newtonsoft.Json.Linq;

namespace Servers
{
    public sealed partial class LoginServer
    {
        readonly Dictionary<IChannelPeer, FourServer> m_fourPeers = new Dictionary<IChannelPeer, FourServer>();

        void ToFour(FourServer fs, e_baseMsg type, JObject jo) { SendTo(fs.peer, (int)type, jo); }

        void FourText(IChannelPeer peer, JObject jo)
        {
            e_baseMsg type = (e_baseMsg)Int(jo, "type", -1);
            FourServer fs;
            m_fourPeers.TryGetValue(peer, out fs);
            if (type == e_baseMsg.e_basemsg_login)
            {
                if (fs == null)
                {
                    fs = new FourServer { id = m_nextServerId++, peer = peer };
                    m_fourPeers[peer] = fs;
                    m_fourServers[fs.id] = fs;
                }
                fs.ip = Str(jo, "ip") ?? peer.RemoteIp;
                fs.port = Int(jo, "port");
                Log("4v4 server " + fs.id + " logged in at " + fs.ip + ":" + fs.port);
                ToFour(fs, type, J("id", fs.id + ""));
                return;
            }
            if (fs == null)
            {
                Log("4v4 server not logged in sent " + type);
                SendTo(peer, (int)type, J("errormsg", "not logged in"));
                return;
            }
            PlayerAccount a = FindAccount(Str(jo, "playid"));
            switch (type)
            {
                case e_baseMsg.e_basemsg_heart:
                    ToFour(fs, type, J("id", fs.id + ""));
                    break;
                case e_baseMsg.e_4v4resultAward:
                {
                    E_WeaponType w;
                    if (a == null || !Enum.TryParse(Str(jo, "weaponid"), out w) || w == E_WeaponType.None)
                    {
                        ToFour(fs, type, J("data", J("id", "0", "type", "weapon", "num", "0")));
                        break;
                    }
                    int num = AddItem(a, "weapon", (int)w, 1);
                    ToFour(fs, type, J("data", J("id", ((int)w) + "", "type", "weapon", "num", num + "")));
                    break;
                }
                case e_baseMsg.e_4v4SaveGold:
                    if (a != null) a.gold = Math.Max(0, a.gold + Int(jo, "gold"));
                    ToFour(fs, type, J("data", a == null ? "0" : a.gold + ""));
                    break;
                case e_baseMsg.e_4v4SaveScore:
                    if (a != null) a.score4v4 = Int(jo, "score", a.score4v4);
                    if (fs.room != null) fs.room.isfight = false;
                    ToFour(fs, type, J("data", a == null ? "0" : a.score4v4 + ""));
                    break;
                case e_baseMsg.e_4v4diaoxian:
                    // the seat stays: the 4v4 server reports every player so when it closes the room at game over, and
                    // "again" (e_4v4tryagain) comes back to it; clients leave seats themselves (playexit, outwaiting, dissolve)
                    ToFour(fs, type, J("data", "ok"));
                    break;
                case e_baseMsg.e_basemsg_updataRoom:
                case e_baseMsg.e_basemsg_connectRoom:
                    ToFour(fs, type, J("id", fs.id + ""));
                    break;
                default:
                    Log("4v4 server " + fs.id + ": no handler for " + type);
                    break;
            }
        }

        void FourClose(IChannelPeer peer)
        {
            FourServer fs;
            if (!m_fourPeers.TryGetValue(peer, out fs)) return;
            m_fourPeers.Remove(peer);
            m_fourServers.Remove(fs.id);
            if (fs.room != null) DestroyRoom4v4(fs.room);
            Log("4v4 server " + fs.id + " gone");
        }

        /// <summary>Adds (or with a negative num takes) items; gives the new count.</summary>
        int AddItem(PlayerAccount a, string type, int id, int num)
        {
            Dictionary<int, int> map;
            if (!a.items.TryGetValue(type, out map)) a.items[type] = map = new Dictionary<int, int>();
            int n;
            map.TryGetValue(id, out n);
            n = Math.Max(0, n + num);
            if (n == 0) map.Remove(id); else map[id] = n;
            return n;
        }
    }
}
