extern alias servers;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Newtonsoft.Json.Linq;
using UnityEngine;

// The outside servers' stand-in run in-process on ports free now, so that servers others run on the shipped ports
// don't answer: the game's settings file (and the server list it names) point at them until Dispose puts the shipped one back.
public sealed class StandInServers : IDisposable
{
    readonly string m_netFile = Application.streamingAssetsPath + CommonConstants.NetConfigFile;
    readonly string m_shipped;
    readonly servers::Servers.StandIns.All m_servers;

    /// <summary>The player channel's port (the server list's loginport).</summary>
    public readonly int PlayerPort;
    /// <summary>The login server's stand-in (its settings).</summary>
    public servers::Servers.LoginServer Login => m_servers.Login;

    public StandInServers(string folder, TextWriter log)
    {
        m_shipped = File.ReadAllText(m_netFile);
        int[] ports = FreePorts(8);
        PlayerPort = ports[1];
        JObject cfg = JObject.Parse(m_shipped);
        cfg["loginServerPort_daluandou"] = ports[2];
        cfg["loginServerPort_4v4"] = ports[3];
        cfg["zhongzuanPort"] = ports[4];
        cfg["masterServerPort"] = ports[5];
        cfg["pServerPort"] = ports[6];
        cfg["pServerM4v4Port"] = ports[7];
        cfg["httpUrl"] = "http://127.0.0.1:" + ports[0] + "/shengzheweiwang/";
        cfg["loginServerUrl"] = "http://127.0.0.1:" + ports[0] + "/shengzheweiwang/api?v=1";
        cfg["serverlistconfig"] = "serverlist-tests.json";
        string www = Path.Combine(Path.GetDirectoryName(typeof(servers::Servers.StandIns).Assembly.Location), "www");
        File.WriteAllText(Path.Combine(www, "serverlist-tests.json"),
            "[{\"ServerName\":\"本机\",\"DataPath\":\"/local.json\",\"loginIP\":\"127.0.0.1\",\"loginIPV6\":\"127.0.0.1\",\"loginport\":" + PlayerPort + "}]");
        File.WriteAllText(m_netFile, cfg.ToString());
        string config = Path.Combine(folder, "net_config.json");
        File.WriteAllText(config, cfg.ToString());
        CommonConstants.loadNet_Json();
        m_servers = servers::Servers.StandIns.Start(config, log);
    }

    public void Dispose()
    {
        m_servers.Dispose();
        File.WriteAllText(m_netFile, m_shipped);
        CommonConstants.loadNet_Json();
    }

    // n distinct ports free now (held together while chosen; the room servers' UDP ports too)
    static int[] FreePorts(int n)
    {
        var ls = new Socket[n];
        int[] ports = new int[n];
        for (int i = 0; i < n; i++)
        {
            for (;;)
            {
                var tcp = new TcpListener(IPAddress.Loopback, 0);
                tcp.Start();
                int port = ((IPEndPoint)tcp.LocalEndpoint).Port;
                var udp = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                try { udp.Bind(new IPEndPoint(IPAddress.Any, port)); }
                catch (SocketException) { udp.Dispose(); tcp.Stop(); continue; }
                tcp.Stop();
                ls[i] = udp;
                ports[i] = port;
                break;
            }
        }
        foreach (var s in ls) s.Dispose();
        return ports;
    }
}
