// Stand-in for websocket-sharp's ErrorEventArgs (see WebSocket.cs).
using System;

namespace WebSocketSharp
{
    public class ErrorEventArgs : EventArgs
    {
        internal ErrorEventArgs(string message, Exception exception)
        {
            Message = message;
            Exception = exception;
        }

        public string Message { get; }
        public Exception Exception { get; }
    }
}
