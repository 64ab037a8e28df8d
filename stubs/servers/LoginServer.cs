// Stand-in for the game's login server (JSON over websocket): its player, room-server and 4v4 channels, over one in-memory store.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MasterServer;

namespace Servers
{
    /// <summary>
    /// The login server: three channels sharing one in-memory store (nothing is written to disk).
    /// Every call takes the store's lock; what it sends is queued under the lock and written after it.
    /// </summary>
    public sealed partial class LoginServer
    {
        /// <summary>One player account.</summary>
        sealed class PlayerAccount
        {
            public int playid;
            public string devid;                    // quick-login device id (null for an e-mail account)
            public string email, password;          // e-mail login (null until registered or bound)
            public string loginid = string.Empty;   // token of the current login
            public bool logged;                     // logged in at least once (chuci)
            public string name = string.Empty, touxiang = string.Empty, pifudata = string.Empty;
            public int level = 1, exp, gold = 100;
            public int tili = MaxTili, buy_tili, LimitTili;
            public DateTime tiliDay = DateTime.Today;
            public int score4v4 = 1000;
            public int language;
            public DateTime yuekaEnd = DateTime.MinValue, yuekaClaimed = DateTime.MinValue;
            public DateTime rewardDay = DateTime.Today;
            public int shareCount, adCount;
            public readonly Dictionary<string, Dictionary<int, int>> items = new Dictionary<string, Dictionary<int, int>>();
            public readonly HashSet<int> friends = new HashSet<int>(), black = new HashSet<int>(), requests = new HashSet<int>();
            public readonly HashSet<string> usedCodes = new HashSet<string>();
            public int inviter;                     // who invited me (0 = nobody)
            public readonly List<int> invitees = new List<int>();
            public readonly List<int> claimedTiers = new List<int>();
        }

        /// <summary>One connection on the player channel.</summary>
        sealed class PlayerSession
        {
            public IChannelPeer peer;
            public PlayerAccount acc;   // null until logged in
            public bool kicked;         // the account logged in elsewhere
        }

        /// <summary>A room server (daluandou) and its one room: server id = room id.</summary>
        sealed class RoomHost
        {
            public int id;
            public IChannelPeer peer;
            public string ip = string.Empty;
            public int port;
            public bool registered;                 // the room is registered
            public string name = string.Empty, mima = string.Empty, touxiang = string.Empty;
            public int maxplaysize = 8;
            public DateTime createdAt;              // when a player created (named) the room
            public readonly HashSet<int> players = new HashSet<int>();
        }

        /// <summary>A 4v4 server and the lobby room it hosts (room id = server id).</summary>
        sealed class FourServer
        {
            public int id;
            public IChannelPeer peer;
            public string ip = string.Empty;
            public int port;
            public Room4v4 room;
        }

        sealed class Room4v4
        {
            public FourServer server;
            public string name = string.Empty, mima = string.Empty, touxiang = string.Empty;
            public int owner;
            public readonly int[] seats = new int[8];       // playid per seat, 0 = empty; 0-3 blue, 4-7 red
            public readonly bool[] ready = new bool[8];
            public bool isfight;
        }

        const int MaxTili = 50;                 // free stamina, refilled each day
        const int InviteLevel = 5;              // an invitee counts for the referral tiers from this level

        readonly TextWriter m_log;
        readonly object m_lock = new object();
        List<KeyValuePair<IChannelPeer, string>> m_out;     // frames queued under the lock
        readonly Random m_random = new Random();
        readonly Timer m_pollTimer;

        // the store
        readonly Dictionary<int, PlayerAccount> m_accounts = new Dictionary<int, PlayerAccount>();
        readonly Dictionary<string, PlayerAccount> m_byDevid = new Dictionary<string, PlayerAccount>();
        readonly Dictionary<string, PlayerAccount> m_byEmail = new Dictionary<string, PlayerAccount>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, string> m_codes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase); // e-mail -> verification code
        readonly Dictionary<IChannelPeer, PlayerSession> m_sessions = new Dictionary<IChannelPeer, PlayerSession>();
        readonly Dictionary<int, PlayerSession> m_online = new Dictionary<int, PlayerSession>();
        readonly Dictionary<int, RoomHost> m_roomServers = new Dictionary<int, RoomHost>();
        readonly Dictionary<int, FourServer> m_fourServers = new Dictionary<int, FourServer>();
        readonly Dictionary<string, KeyValuePair<int, string>> m_giftCodes = new Dictionary<string, KeyValuePair<int, string>>(StringComparer.OrdinalIgnoreCase); // code -> gold, skin
        readonly List<string> m_bugs = new List<string>();
        readonly List<string> m_notices = new List<string>();
        int m_nextPlayid = 10001, m_nextServerId = 1;

        /// <summary>The newest client version (getVersion).</summary>
        public string m_version = "1.0";
        /// <summary>Whether the time-limited event is on (TimeLimit).</summary>
        public bool m_timeLimitOn = false;

        public LoginServer(TextWriter log)
        {
            m_log = log;
            Player = new Channel(this, PlayerOpen, PlayerText, PlayerClose);
            RoomServer = new Channel(this, null, RoomServerText, RoomServerClose);
            FourVFour = new Channel(this, null, FourText, FourClose);
            RegisterLogin();
            RegisterHome();
            RegisterFriends();
            RegisterRooms();
            Register4v4();
            m_giftCodes["GOLD100"] = new KeyValuePair<int, string>(100, null);
            m_giftCodes["GOLD500"] = new KeyValuePair<int, string>(500, null);
            m_giftCodes["SKIN7"] = new KeyValuePair<int, string>(0, "7");
            m_notices.Add("欢迎来到游戏！");
            Log("gift codes: " + string.Join(", ", m_giftCodes.Keys));
            m_pollTimer = new Timer(_ => Run(PollRooms), null, 10000, 10000);
        }

        /// <summary>The player channel (e_basePlayerMsg).</summary>
        public IChannel Player { get; }
        /// <summary>The room-server channel (e_baseMsg).</summary>
        public IChannel RoomServer { get; }
        /// <summary>The 4v4 server channel (e_baseMsg).</summary>
        public IChannel FourVFour { get; }

        partial void RegisterLogin();
        partial void RegisterHome();
        partial void RegisterFriends();
        partial void RegisterRooms();
        partial void Register4v4();

        void Log(string s) { lock (m_log) m_log.WriteLine("[login] " + s); }

        /// <summary>Runs one call under the store's lock, then writes what it queued.</summary>
        void Run(Action a)
        {
            List<KeyValuePair<IChannelPeer, string>> sends;
            lock (m_lock)
            {
                m_out = new List<KeyValuePair<IChannelPeer, string>>();
                try { a(); }
                catch (Exception e) { Log("error: " + e); }
                sends = m_out;
                m_out = null;
            }
            foreach (var s in sends)
            {
                try { s.Key.Send(s.Value); }
                catch (Exception e) { Log("send failed: " + e.Message); }
            }
        }

        /// <summary>Queues one JSON frame to a peer with its type written as a number.</summary>
        void SendTo(IChannelPeer peer, int type, JObject jo)
        {
            if (peer == null) return;
            jo["type"] = type;
            m_out.Add(new KeyValuePair<IChannelPeer, string>(peer, jo.ToString(Formatting.None)));
        }

        /// <summary>Builds a JSON object from name, value pairs.</summary>
        static JObject J(params object[] kv)
        {
            JObject jo = new JObject();
            for (int i = 0; i + 1 < kv.Length; i += 2)
                jo[(string)kv[i]] = kv[i + 1] == null ? JValue.CreateNull() : JToken.FromObject(kv[i + 1]);
            return jo;
        }

        static string Str(JObject jo, string key)
        {
            JToken t = jo[key];
            return t == null || t.Type == JTokenType.Null ? null : t.ToString();
        }

        static int Int(JObject jo, string key, int def = 0)
        {
            int v;
            return int.TryParse(Str(jo, key), out v) ? v : def;
        }

        PlayerAccount FindAccount(string id)
        {
            int playid;
            PlayerAccount a;
            if (id != null && int.TryParse(id, out playid) && m_accounts.TryGetValue(playid, out a)) return a;
            return null;
        }

        // ---- player channel: dispatch by type ----

        delegate void PlayerHandler(PlayerSession s, PlayerAccount me, JObject jo);
        readonly Dictionary<e_basePlayerMsg, KeyValuePair<bool, PlayerHandler>> m_handlers = new Dictionary<e_basePlayerMsg, KeyValuePair<bool, PlayerHandler>>();

        /// <summary>Registers the handler of one request type; needLogin: answered with an error before login.</summary>
        void On(e_basePlayerMsg type, PlayerHandler h, bool needLogin = true)
        {
            m_handlers[type] = new KeyValuePair<bool, PlayerHandler>(needLogin, h);
        }

        /// <summary>Types whose handlers read "error" rather than "errormsg".</summary>
        static readonly HashSet<e_basePlayerMsg> s_errorKey = new HashSet<e_basePlayerMsg>
        {
            e_basePlayerMsg.e_basemsg_add, e_basePlayerMsg.e_basemsg_agree, e_basePlayerMsg.e_basemsg_removeBlack,
            e_basePlayerMsg.e_basemsg_follow, e_basePlayerMsg.e_basemsg_search, e_basePlayerMsg.e_basemsg_invitefight,
            e_basePlayerMsg.e_basemsg_chat, e_basePlayerMsg.e_basemsg_isinvite, e_basePlayerMsg.e_4v4joinfriend,
            e_basePlayerMsg.e_4v4tryagain, e_basePlayerMsg.e_4v4getroomlist, e_basePlayerMsg.e_4v4createroom,
            e_basePlayerMsg.e_4v4enterroom, e_basePlayerMsg.e_4v4searchroom, e_basePlayerMsg.e_4v4pipei,
            e_basePlayerMsg.e_4v4roominfo, e_basePlayerMsg.e_4v4readgo, e_basePlayerMsg.e_4v4startgame,
            e_basePlayerMsg.e_4v4roomchat, e_basePlayerMsg.e_4v4tiren, e_basePlayerMsg.e_4v4changeower,
            e_basePlayerMsg.e_4v4changesecret,
        };

        void Reply(PlayerSession s, e_basePlayerMsg type, JObject jo) { SendTo(s.peer, (int)type, jo); }

        /// <summary>Answers with the error text under the key the type's handler reads.</summary>
        void Error(PlayerSession s, e_basePlayerMsg type, string text)
        {
            Reply(s, type, J(s_errorKey.Contains(type) ? "error" : "errormsg", text));
        }

        /// <summary>Pushes a message to a player if he is connected.</summary>
        void Push(int playid, e_basePlayerMsg type, JObject jo)
        {
            PlayerSession o;
            if (m_online.TryGetValue(playid, out o)) SendTo(o.peer, (int)type, jo);
        }

        void PlayerOpen(IChannelPeer peer)
        {
            m_sessions[peer] = new PlayerSession { peer = peer };
        }

        void PlayerText(IChannelPeer peer, JObject jo)
        {
            PlayerSession s;
            if (!m_sessions.TryGetValue(peer, out s)) m_sessions[peer] = s = new PlayerSession { peer = peer };
            e_basePlayerMsg type = (e_basePlayerMsg)Int(jo, "type", -1);
            KeyValuePair<bool, PlayerHandler> h;
            if (!m_handlers.TryGetValue(type, out h))
            {
                Log("player: no handler for " + type + ": " + jo.ToString(Formatting.None));
                return;
            }
            if (h.Key && (s.acc == null || s.kicked))
            {
                Error(s, type, s.kicked ? "账号在其他地方登录！" : "请先登录");
                return;
            }
            h.Value(s, s.acc, jo);
        }

        void PlayerClose(IChannelPeer peer)
        {
            PlayerSession s;
            if (!m_sessions.TryGetValue(peer, out s)) return;
            m_sessions.Remove(peer);
            Logout(s);
        }

        /// <summary>Takes a session's account offline: leaves the 4v4 waiting room, tells the friends.</summary>
        void Logout(PlayerSession s)
        {
            PlayerAccount a = s.acc;
            if (a == null) return;
            s.acc = null;
            PlayerSession cur;
            if (s.kicked || !m_online.TryGetValue(a.playid, out cur) || cur != s) return;
            m_online.Remove(a.playid);
            Leave4v4Waiting(a.playid);
            NotifyFriends(a);
        }

        partial void Leave4v4Waiting(int playid);
        partial void NotifyFriends(PlayerAccount a);

        sealed class Channel : IChannel
        {
            readonly LoginServer m_server;
            readonly Action<IChannelPeer> m_open, m_close;
            readonly Action<IChannelPeer, JObject> m_text;
            public Channel(LoginServer server, Action<IChannelPeer> open, Action<IChannelPeer, JObject> text, Action<IChannelPeer> close)
            {
                m_server = server; m_open = open; m_text = text; m_close = close;
            }
            public void OnOpen(IChannelPeer peer) { if (m_open != null) m_server.Run(() => m_open(peer)); }
            public void OnText(IChannelPeer peer, string text)
            {
                JObject jo;
                try { jo = JObject.Parse(text); }
                catch (JsonException) { m_server.Log("not JSON: " + text); return; }
                m_server.Run(() => m_text(peer, jo));
            }
            public void OnClose(IChannelPeer peer) { if (m_close != null) m_server.Run(() => m_close(peer)); }
        }
    }
}
