/// <summary>
/// 服务器列表的一项（httpgetServerList，LitJson）
/// </summary>
public class ServerInfo
{
    /// <summary>
    /// LitJson fills these public fields by matching JSON keys to field names.
    /// </summary>
    public string ServerName;
    public string DataPath;
    public string loginIP;
    public string loginIPV6;
    public int loginport;
}
