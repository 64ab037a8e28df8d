/*
 * Two HTTP probes that set the network family before the server list is fetched. httptestipv4.Send
 * requests testipv4ipv6.json; on success it marks IPv4 in GetNetStyle, then requests the server
 * list via Sendip and the proxy list. On failure it marks IPv4 false and runs httptestipv6, which
 * requests the same file. Its success marks IPv6 and uses Send, and its failure falls back to
 * Sendip.
 */
using System.Net.Sockets;

public class httptestipv4 : BaseHttp
{
    private static httptestipv4 g_websocketMgr = null;
    public httptestipv4()
    {

    }
    /// <summary>
    /// This name is shared with httptestipv6, so both probes fetch the same file from getHttpUrl.
    /// </summary>
    public  static string configname= "testipv4ipv6.json";
    public static httptestipv4 getMe()
    {
        if (g_websocketMgr == null)
        {
            g_websocketMgr = new httptestipv4();
            g_websocketMgr._type = "httptestipv4";
        }
        return g_websocketMgr;
    }
    public override void ExecuteJosnOk(string jsonText)
    {
        logMgr.log("当前网络是ipv4");
        GetNetStyle.getMe().setIpv4(true);
       httpgetServerList.getMe().Sendip();
        LoginServerMgr.getMe().httpgetProxylist();
    }

    public override void ExecuteJosnError(string jsonText)
    {
        GetNetStyle.getMe().setIpv4(false);
        httptestipv6.getMe().Send();
    }
    public void Send()
    {
        string url = string.Empty;
        url =CommonConstants.getHttpUrl()+configname;
        AsyncGetWithWebRequestEx(url, this);
    }

}

public class httptestipv6 : BaseHttp
{
    private static httptestipv6 g_websocketMgr = null;
    public httptestipv6()
    {

    }
    
    public static httptestipv6 getMe()
    {
        if (g_websocketMgr == null)
        {
            g_websocketMgr = new httptestipv6();
            g_websocketMgr._type = "httptestipv6";
        }
        return g_websocketMgr;
    }
    
    public override void ExecuteJosnOk(string jsonText)
    {
        logMgr.log("当前网络是ipv6");
        GetNetStyle.getMe().setIpv6(true);
       // Send and Sendip in httpgetServerList build the same URL, so both branches request the
       // same list.
       httpgetServerList.getMe().Send();
        LoginServerMgr.getMe().httpgetProxylist();
    }

    public override void ExecuteJosnError(string jsonText)
    { 
        GetNetStyle.getMe().setIpv6(false);
        // The server list is requested in every outcome of the chain: IPv4 success, IPv6 success,
        // or both failing.
        httpgetServerList.getMe().Sendip();
    }
    public void Send()
    {
        string url = string.Empty;
        url = CommonConstants.getHttpUrl() + httptestipv4.configname;
        AsyncGetWithWebRequestEx(url, this);
    }

}
