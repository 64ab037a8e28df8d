// Stand-in for websocket-sharp's client WebSocket: the served WebSocketSharp-netstandard 1.0.1 starts its
// ConnectAsync/SendAsync/CloseAsync with delegate BeginInvoke, which .NET 10 does not support, so this one hands
// on to System.Net.WebSockets.ClientWebSocket. Events are raised on a background thread, as websocket-sharp does.
using System;
using System.IO;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;

namespace WebSocketSharp
{
    public class WebSocket : IDisposable
    {
        readonly Uri m_url;
        readonly string[] m_protocols;
        readonly object m_sendLock = new object();
        ClientWebSocket m_ws;

        public event EventHandler OnOpen;
        public event EventHandler<MessageEventArgs> OnMessage;
        public event EventHandler<ErrorEventArgs> OnError;
        public event EventHandler<CloseEventArgs> OnClose;

        public WebSocket(string url, params string[] protocols)
        {
            m_url = new Uri(url);
            m_protocols = protocols ?? new string[0];
        }

        /// <summary>
        /// IsAlive only reads the socket's state here and sends nothing, unlike websocket-sharp,
        /// whose IsAlive pings the server and waits for the pong.
        /// </summary>
        public bool IsAlive => m_ws != null && m_ws.State == WebSocketState.Open;

        public void ConnectAsync()
        {
            if (IsAlive) return;
            var ws = new ClientWebSocket();
            foreach (var p in m_protocols) ws.Options.AddSubProtocol(p);
            m_ws = ws;
            Task.Run(() => Run(ws));
        }

        async Task Run(ClientWebSocket ws)
        {
            try
            {
                await ws.ConnectAsync(m_url, CancellationToken.None);
            }
            catch (Exception e)
            {
                Error("An error has occurred during the connect: " + e.Message);
                OnClose?.Invoke(this, new CloseEventArgs());
                return;
            }
            OnOpen?.Invoke(this, EventArgs.Empty);
            var buffer = new byte[8192];
            var data = new MemoryStream();
            try
            {
                while (true)
                {
                    var r = await ws.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                    if (r.MessageType == WebSocketMessageType.Close)
                    {
                        if (ws.State == WebSocketState.CloseReceived)
                            await ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
                        break;
                    }
                    data.Write(buffer, 0, r.Count);
                    if (!r.EndOfMessage) continue;
                    var msg = new MessageEventArgs(data.ToArray());
                    data.SetLength(0);
                    try { OnMessage?.Invoke(this, msg); }
                    catch (Exception) { Error("An exception has occurred during an OnMessage event."); }
                }
            }
            catch (Exception)
            {
                Error("An exception has occurred while receiving.");
            }
            OnClose?.Invoke(this, new CloseEventArgs());
        }

        void Error(string message)
        {
            try { OnError?.Invoke(this, new ErrorEventArgs(message)); } catch (Exception) { }
        }

        bool SendFrame(byte[] data, WebSocketMessageType type)
        {
            var ws = m_ws;
            if (ws == null || ws.State != WebSocketState.Open)
            {
                Error("The current state of the connection is not Open.");
                return false;
            }
            try
            {
                // one send at a time, in call order
                lock (m_sendLock) ws.SendAsync(new ArraySegment<byte>(data), type, true, CancellationToken.None).GetAwaiter().GetResult();
                return true;
            }
            catch (Exception)
            {
                Error("An exception has occurred while sending data.");
                return false;
            }
        }

        public void Send(string data) => SendFrame(System.Text.Encoding.UTF8.GetBytes(data), WebSocketMessageType.Text);
        // sent even when no callback is given (callers pass null)
        public void SendAsync(string data, Action<bool> completed) => Completed(SendFrame(System.Text.Encoding.UTF8.GetBytes(data), WebSocketMessageType.Text), completed);
        /// <summary>
        /// Both SendAsync overloads send on the calling thread, block until the frame is written,
        /// and call completed before they return; websocket-sharp's SendAsync returns at once and
        /// sends in the background.
        /// </summary>
        public void SendAsync(byte[] data, Action<bool> completed) => Completed(SendFrame(data, WebSocketMessageType.Binary), completed);
        static void Completed(bool sent, Action<bool> completed) => completed?.Invoke(sent);

        public void Close()
        {
            var ws = m_ws;
            if (ws == null || ws.State != WebSocketState.Open) return;
            try { ws.CloseAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None).Wait(3000); }
            catch (Exception) { Error("An exception has occurred while closing."); }
        }

        public void CloseAsync() => Task.Run(Close);

        // websocket-sharp closes on Dispose (a socket that never connected stays usable)
        void IDisposable.Dispose() => Close();
    }
}
