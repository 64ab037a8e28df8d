/*
 * HTTP request singleton that downloads the server-list JSON and feeds it to the login and
 * server-choice code. Send and Sendip build the same URL and issue the same request. On success,
 * the text goes to LoginServerMgr, the proxy list is requested, and ui_ChooseServer is updated.
 * The error counter then resets and the chosen server is stored.
 */
using System.Net.Sockets;
public class httpgetServerList: BaseHttp
{
    private static httpgetServerList g_logMgr=null;
    public  httpgetServerList()
    {
      
    }
    public static httpgetServerList getMe()
    {
        if (g_logMgr == null)
        {
            g_logMgr = new httpgetServerList();
            // _type is set only when the instance is first created, labeling this BaseHttp
            // instance.
            g_logMgr._type = "httpgetServerList";
        }
        return g_logMgr;
    }
    public override void ExecuteJosnOk(string jsonText)
    {
        logMgr.log("当前网络是ipv4");
        LoginServerMgr.getMe().httpgetProxylist();
        LoginServerMgr.getMe().OnServerListOk(jsonText);
        ServerInfo[] serlist = LitJson.JsonMapper.ToObject<ServerInfo[]>(jsonText);
        ui_ChooseServer.getMe().UpdateServerList(serlist);
        errorcount = 0;
        CommonConstants.SetServerInfo(ui_ChooseServer.m_curServer);
    }
    /// <summary>
    /// errorcount is static, so it persists across requests and is reset only by a successful
    /// reply.
    /// </summary>
    public static int errorcount=0;
    public override void ExecuteJosnError(string jsonText)
    {
        // The first failure retries once through Sendip, and the second failure reports to
        // OnServerListError. Example: fail, retry, fail gives errorcount 2 and stops retrying.
        errorcount++;
        if (errorcount >= 2)
        {
            LoginServerMgr.getMe().OnServerListError(jsonText);
        }
        else
        {
            Sendip();
        }
    }
    public void Sendip()
    {
        string url = string.Empty;
        url = CommonConstants.getHttpUrl()+CommonConstants.serverlistconfig();
        AsyncGetWithWebRequestEx(url, this);
    }
    public void Send()
    {
        string url =string.Empty;
        url=CommonConstants.getHttpUrl() + CommonConstants.serverlistconfig(); 
       
        AsyncGetWithWebRequestEx(url, this);
    }


}
