// Stand-in for websocket-sharp's CloseEventArgs (see WebSocket.cs).
using System;

namespace WebSocketSharp
{
    public class CloseEventArgs : EventArgs
    {
        internal CloseEventArgs() { }
    }
}
