// Stands in for the modified Lidgren's extra members on NetPeer (public CreateIncomingMessage, static GetNetEndPoint), over the served Lidgren.Network 1.0.2.
using System.Net;
using System.Runtime.CompilerServices;
using Lidgren.Network;

public static class LidgrenPeerEx
{
    [UnsafeAccessor(UnsafeAccessorKind.Method, Name = "CreateIncomingMessage")]
    static extern NetIncomingMessage CreateIncoming(NetPeer p, NetIncomingMessageType tp, int minimumByteSize);

    [UnsafeAccessor(UnsafeAccessorKind.StaticMethod, Name = "GetNetEndPoint")]
    static extern IPEndPoint NetEndPoint(NetPeer p, string host, int port);

    extension(NetPeer p)
    {
        // an empty message of the given type with room for size bytes; written, then read from the start
        public NetIncomingMessage CreateIncomingMessage(NetIncomingMessageType type, int size) => CreateIncoming(p, type, size);
    }

    extension(NetPeer)
    {
        public static IPEndPoint GetNetEndPoint(string host, int port) => NetEndPoint(null, host, port);
    }
}
