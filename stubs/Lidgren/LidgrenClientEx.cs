// Stands in for the modified Lidgren's extra member NetClient.stop(), over the served Lidgren.Network 1.0.2.
using Lidgren.Network;

public static class LidgrenClientEx
{
    extension(NetClient c)
    {
        // ends the client's network thread
        public void stop() => c.Shutdown("bye");
    }
}
