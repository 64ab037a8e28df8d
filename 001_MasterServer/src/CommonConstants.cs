/*
 * Shared settings: the process role (isServer), the server addresses and ports, the game version and
 * the current language. loadNet_Json() reads the addresses from StreamingAssets/JsonData/net_config.json;
 * the getters read it on first use when nobody has loaded it yet. Missing keys keep "not configured"
 * (empty address, port 0).
 */
using System.Net.Sockets;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// The getters call check() first, so reading any value loads the file once if nobody has.
/// </summary>
public static class CommonConstants
{
    /// <summary>
    /// Appended to Application.streamingAssetsPath; the leading slash supplies the separator.
    /// </summary>
    public const string NetConfigFile = "/JsonData/net_config.json";
    public const string GAMEVERSION = "1.0";

    public static bool isServer = false;

    //登录服务器（房间服务器、4v4服务器连接的地址）
    public static string loginServerIp = string.Empty;
    //主服务器地址；登录主服务器后改为本服务器的内网地址
    public static string Serverip_p2p = string.Empty;
    /// <summary>
    /// loadNet_Json never sets this port, so it stays 0 unless assigned elsewhere.
    /// </summary>
    public static int ServerPort_p2p = 0;

    public static int m_ServerId = 0;
    public static int m_roomId = 0;

    public static E_LanguageType m_LanguageType = E_LanguageType.简体中文;

    /// <summary>
    /// Set at the start of loadNet_Json, so a missing, empty or unparsable file is not read again
    /// by later getters.
    /// </summary>
    static bool m_loaded = false;
    static int m_loginServerPort_daluandou;
    static int m_loginServerPort_4v4;
    static string m_loginServerUrl = string.Empty;
    static string m_httpUrl = string.Empty;
    static string m_serverlistconfig = string.Empty;
    static int m_masterServerPort;
    /// <summary>
    /// m_pServerPortConfig keeps the value from the file, and m_pServerPort is the working port
    /// that resetpServerPort may move past it.
    /// </summary>
    static int m_pServerPortConfig;
    static int m_pServerPort;
    static int m_pServerM4v4Port;
    static string m_zhongzuanIp = string.Empty;
    static int m_zhongzuanPort;

    public static void loadNet_Json()
    {
        m_loaded = true;
        // The earlier values stay when the text is empty, so the getters return empty strings and
        // 0.
        string text = IOHelper.LoadJson(Application.streamingAssetsPath + NetConfigFile);
        if (string.IsNullOrEmpty(text))
        {
            Debug.LogError("net settings not found: " + NetConfigFile);
            return;
        }
        // A parse exception propagates to the caller, and m_loaded is already true at this point.
        JObject jo = JObject.Parse(text);
        loginServerIp = jo.Value<string>("loginServerIp") ?? string.Empty;
        // Value<int?> gives null for a missing key, and ?? turns that into 0.
        m_loginServerPort_daluandou = jo.Value<int?>("loginServerPort_daluandou") ?? 0;
        m_loginServerPort_4v4 = jo.Value<int?>("loginServerPort_4v4") ?? 0;
        m_loginServerUrl = jo.Value<string>("loginServerUrl") ?? string.Empty;
        m_httpUrl = jo.Value<string>("httpUrl") ?? string.Empty;
        m_serverlistconfig = jo.Value<string>("serverlistconfig") ?? string.Empty;
        Serverip_p2p = jo.Value<string>("masterServerIp") ?? string.Empty;
        m_masterServerPort = jo.Value<int?>("masterServerPort") ?? 0;
        // One read fills both the configured port and the working port.
        m_pServerPortConfig = m_pServerPort = jo.Value<int?>("pServerPort") ?? 0;
        m_pServerM4v4Port = jo.Value<int?>("pServerM4v4Port") ?? 0;
        m_zhongzuanIp = jo.Value<string>("zhongzuanIp") ?? string.Empty;
        m_zhongzuanPort = jo.Value<int?>("zhongzuanPort") ?? 0;
    }

    static void check()
    {
        if (!m_loaded) loadNet_Json();
    }

    public static int getLoginServerPort_daluandou() { check(); return m_loginServerPort_daluandou; }
    public static int getloginServerPort_4v4() { check(); return m_loginServerPort_4v4; }
    public static string getLoginServerUrl() { check(); return m_loginServerUrl; }
    //HTTP 配置主机（服务器列表、ipv4 测试）
    public static string getHttpUrl() { check(); return m_httpUrl; }
    public static string serverlistconfig() { check(); return m_serverlistconfig; }
    public static int getmasterServerPort_p2p() { check(); return m_masterServerPort; }
    public static int getpServerPort() { check(); return m_pServerPort; }
    public static int getpServerM4v4Port() { check(); return m_pServerM4v4Port; }
    //中转服务器
    public static string getzhongzuanip() { check(); return m_zhongzuanIp; }
    public static int getwszhongzuanport() { check(); return m_zhongzuanPort; }

    //回到配置的端口，被占用时往后找一个空闲的 UDP 端口（同一台机器可开多个房间服务器）
    public static void resetpServerPort()
    {
        check();
        m_pServerPort = m_pServerPortConfig;
        while (m_pServerPort > 0 && m_pServerPort < 65535 && !isUdpPortFree(m_pServerPort))
        {
            m_pServerPort++;
        }
    }

    static bool isUdpPortFree(int port)
    {
        try
        {
            // Binding a UdpClient and disposing it at once frees the port again; a SocketException
            // means the port is in use.
            using (UdpClient u = new UdpClient(port))
            {
                return true;
            }
        }
        catch (SocketException)
        {
            return false;
        }
    }

    public static void SetServerInfo(ServerInfo info)
    {
        if (info == null) return;
        // A null info is ignored. Only the login address changes, and the IPv6 one is chosen when
        // GetNetStyle reports IPv6.
        loginServerIp = GetNetStyle.IsIpv6() ? info.loginIPV6 : info.loginIP;
    }

    public static E_LanguageType LanguageType()
    {
        return m_LanguageType;
    }
}
