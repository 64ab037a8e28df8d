// Stand-in for websocket-sharp's CloseEventArgs (see WebSocket.cs).
using System;

namespace WebSocketSharp
{
    public class CloseEventArgs : EventArgs
    {
        internal CloseEventArgs(ushort code, string reason, bool wasClean)
        {
            Code = code;
            Reason = reason;
            WasClean = wasClean;
        }

        public ushort Code { get; }
        public string Reason { get; }
        public bool WasClean { get; }
    }
}
