// Stand-in for the game's login server (JSON over websocket): its player, room-server and 4v4 channels, over one in-memory store.
using System.IO;

namespace Servers
{
    /// <summary>The login server: three channels sharing one in-memory store; nothing written to disk.</summary>
    public sealed partial class LoginServer
    {
        readonly TextWriter m_log;
        readonly object m_lock = new object();

        public LoginServer(TextWriter log)
        {
            m_log = log;
            Player = new Channel(this, "player");
            RoomServer = new Channel(this, "roomserver");
            FourVFour = new Channel(this, "4v4");
        }

        /// <summary>The player channel (e_basePlayerMsg).</summary>
        public IChannel Player { get; }
        /// <summary>The room-server channel (e_baseMsg).</summary>
        public IChannel RoomServer { get; }
        /// <summary>The 4v4 server channel.</summary>
        public IChannel FourVFour { get; }

        void Log(string s) { lock (m_log) m_log.WriteLine("[login] " + s); }

        sealed class Channel : IChannel
        {
            readonly LoginServer m_server; readonly string m_name;
            public Channel(LoginServer server, string name) { m_server = server; m_name = name; }
            public void OnOpen(IChannelPeer peer) { }
            public void OnText(IChannelPeer peer, string text) { m_server.Log(m_name + " <- " + text); }
            public void OnClose(IChannelPeer peer) { }
        }
    }
}
