/*
 * Lazily created singleton holding one flag that says whether connections use IPv6, plus a helper
 * that opens an app store page for a given id.
 */
using UnityEngine;

/// <summary>
/// 当前网络是 ipv4 还是 ipv6（httptestipv4/httptestipv6 测出后设置）
/// </summary>
public class GetNetStyle
{
    static GetNetStyle g_netStyle = null;
    bool m_isIpv6 = false;

    public static GetNetStyle getMe()
    {
        if (g_netStyle == null)
        {
            g_netStyle = new GetNetStyle();
        }
        return g_netStyle;
    }

    //ipv4 可用时按 ipv4 连接
    public void setIpv4(bool ok)
    {
        // Only a successful IPv4 test clears the IPv6 flag; a failed one leaves whatever setIpv6
        // last set.
        if (ok)
        {
            m_isIpv6 = false;
        }
    }

    public void setIpv6(bool ok)
    {
        m_isIpv6 = ok;
    }

    public static bool IsIpv6()
    {
        return getMe().m_isIpv6;
    }

    //打开应用商店的下载页
    public static void OpenAppStore(string appId)
    {
        Application.OpenURL("itms-apps://itunes.apple.com/app/id" + appId);
    }
}
