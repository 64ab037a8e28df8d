/// <summary>
/// 存在本地的登录信息
/// </summary>
public class LocalData
{
    public string youxiang;
    public string mima;
    public bool isquicklogin;
}
