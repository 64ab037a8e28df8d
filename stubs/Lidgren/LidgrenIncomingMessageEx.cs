// Stands in for the modified Lidgren's extra members on NetIncomingMessage (m_senderConnection, m_isMasterServerMsg), over the served Lidgren.Network 1.0.2.
using System.Runtime.CompilerServices;
using Lidgren.Network;

public static class LidgrenIncomingMessageEx
{
    [UnsafeAccessor(UnsafeAccessorKind.Field, Name = "m_senderConnection")]
    static extern ref NetConnection SenderConnectionField(NetIncomingMessage m);

    sealed class Box { public bool isMaster; }
    static readonly ConditionalWeakTable<NetIncomingMessage, Box> s_data = new ConditionalWeakTable<NetIncomingMessage, Box>();

    extension(NetIncomingMessage m)
    {
        public NetConnection m_senderConnection
        {
            get => SenderConnectionField(m);
            set => SenderConnectionField(m) = value;
        }

        // whether the message came from the master server (kept per message)
        public bool m_isMasterServerMsg
        {
            get => s_data.TryGetValue(m, out Box b) && b.isMaster;
            set => s_data.GetOrCreateValue(m).isMaster = value;
        }
    }
}
