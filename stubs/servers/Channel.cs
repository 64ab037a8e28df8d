// Stand-in for the login server's websocket links: what one channel (player, room-server, 4v4) sees of its peers.
namespace Servers
{
    /// <summary>One client connected to a websocket channel.</summary>
    public interface IChannelPeer
    {
        /// <summary>Sends one text frame.</summary>
        void Send(string text);
        /// <summary>Closes the connection.</summary>
        void Close();
        /// <summary>The client's address as the server sees it.</summary>
        string RemoteIp { get; }
    }

    /// <summary>The login server's side of one websocket channel; called from the socket threads, one call at a time per channel.</summary>
    public interface IChannel
    {
        void OnOpen(IChannelPeer peer);
        void OnText(IChannelPeer peer, string text);
        void OnClose(IChannelPeer peer);
    }
}
