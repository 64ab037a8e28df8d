// Stand-in for the outside servers the game's three programs talk to: starts the HTTP host, the login server's three
// channels (player, room-server, 4v4), the master server and the relay on 127.0.0.1 at the ports of net_config.json
// (the player channel at the loginport its own server list names); disposing stops them all and frees the ports.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace Servers
{
    public static class StandIns
    {
        public static All Start(string netConfigPath, TextWriter log)
        {
            log = TextWriter.Synchronized(log);
            JObject cfg = JObject.Parse(File.ReadAllText(netConfigPath));
            string www = Path.Combine(Path.GetDirectoryName(typeof(StandIns).Assembly.Location), "www");
            string serverList = File.ReadAllText(Path.Combine(www, (string)cfg["serverlistconfig"]));
            SortedSet<int> playerPorts = new SortedSet<int>();
            foreach (JToken server in JArray.Parse(serverList))
            {
                playerPorts.Add((int)server["loginport"]);
            }

            Stack<IDisposable> started = new Stack<IDisposable>();
            LoginServer login;
            try
            {
                login = new LoginServer(log);
                if ((object)login is IDisposable own) started.Push(own); // its own timers, when it has a Dispose
                foreach (int port in playerPorts)
                {
                    started.Push(Channel("player", port, login.Player, log));
                }
                started.Push(Channel("roomserver", (int)cfg["loginServerPort_daluandou"], login.RoomServer, log));
                started.Push(Channel("4v4", (int)cfg["loginServerPort_4v4"], login.FourVFour, log));

                Relay relay = new Relay(log);
                started.Push(relay);
                started.Push(new WebSocketServer("relay", (int)cfg["zhongzuanPort"], path => path == "/Echo" ? relay : null, log));

                started.Push(new HttpHost((string)cfg["httpUrl"], (string)cfg["loginServerUrl"], www,
                    (string)cfg["zhongzuanIp"], (int)cfg["zhongzuanPort"], log));
                started.Push(new MasterServer((int)cfg["masterServerPort"], log));
            }
            catch (Exception)
            {
                Stop(started);
                throw;
            }
            return new All(started) { Login = login };
        }

        static WebSocketServer Channel(string name, int port, IChannel channel, TextWriter log)
        {
            ChannelHandler handler = new ChannelHandler(channel);
            return new WebSocketServer(name, port, path => handler, log);
        }

        static void Stop(Stack<IDisposable> started)
        {
            while (started.Count > 0)
            {
                started.Pop().Dispose();
            }
        }

        public sealed class All : IDisposable
        {
            /// <summary>The login server behind the channels (its settings: version, time-limited event).</summary>
            public LoginServer Login;
            readonly Stack<IDisposable> m_started;
            public All(Stack<IDisposable> started) { m_started = started; }
            public void Dispose() { lock (m_started) Stop(m_started); }
        }
    }
}
