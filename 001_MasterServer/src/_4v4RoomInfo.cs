/// <summary>
/// 4v4 等待房间信息（登录服务器 JSON "data"）：房间号、名字、密码、房主、座位上的玩家、4v4 房间服务器地址
/// </summary>
public class _4v4RoomInfo
{
    public string id;
    public string name;
    public string mima = string.Empty;
    public string fangzhu;
    public MasterServer._4v4PipeiMsg[] play = new MasterServer._4v4PipeiMsg[0];
    public string ip;
    public int port;
}
