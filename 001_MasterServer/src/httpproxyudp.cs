/*
 * HTTP request singleton that asks the login server for proxyudp data. It forwards the reply text,
 * success or error, to the matching LoginServerMgr callback. send appends msgType=proxyudp to the
 * login server URL via addWorld. It uses AsyncGetWithWebRequest, not the Ex variant used by the
 * server-list requests.
 */
using System.Net.Sockets;

class httpproxyudp : BaseHttp
{
    private static httpproxyudp  g_logMgr=null;
    public  httpproxyudp()
    {
      
    }
    public static httpproxyudp getMe()
    {
        if (g_logMgr == null)
        {
            g_logMgr = new httpproxyudp();
            g_logMgr._type = "httpproxyudp";
        }
        return g_logMgr;
    }
    public override void ExecuteJosnOk(string jsonText)
    {
        LoginServerMgr.getMe().OnproxyudpOk(jsonText);
    }
  
    public override void ExecuteJosnError(string jsonText)
    {
        LoginServerMgr.getMe().OnproxyudpError(jsonText);
    }

    public void send()
    {
        string url = CommonConstants.getLoginServerUrl();
        url = addWorld(url, "msgType", "proxyudp");
        AsyncGetWithWebRequest(url, this);
    }
    
   

}
