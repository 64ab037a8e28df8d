// Stands in for the modified Lidgren's extra members on NetConnection (playid, getState), over the served Lidgren.Network 1.0.2.
// Global namespace, so callers that name Lidgren types in full see them too.
using System.Runtime.CompilerServices;
using Lidgren.Network;

public static class LidgrenConnectionEx
{
    sealed class Box { public int playid; }
    static readonly ConditionalWeakTable<NetConnection, Box> s_data = new ConditionalWeakTable<NetConnection, Box>();

    extension(NetConnection c)
    {
        // the player id the server bound to this connection at login
        public int playid
        {
            get => s_data.GetOrCreateValue(c).playid;
            set => s_data.GetOrCreateValue(c).playid = value;
        }

        public NetConnectionStatus getState() => c.Status;
    }
}
