// Stand-in for websocket-sharp's MessageEventArgs (see WebSocket.cs).
using System;
using System.Text;

namespace WebSocketSharp
{
    public class MessageEventArgs : EventArgs
    {
        internal MessageEventArgs(byte[] rawData) { RawData = rawData; }

        public byte[] RawData { get; }
        /// <summary>
        /// This stub always decodes RawData as UTF-8, while websocket-sharp gives null Data for a
        /// binary frame.
        /// </summary>
        public string Data => Encoding.UTF8.GetString(RawData);
    }
}
