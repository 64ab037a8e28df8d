// Stand-in for websocket-sharp's ErrorEventArgs (see WebSocket.cs).
using System;

namespace WebSocketSharp
{
    public class ErrorEventArgs : EventArgs
    {
        internal ErrorEventArgs(string message) { Message = message; }

        public string Message { get; }
    }
}
