/// <summary>
/// 好友列表 JSON 的一项（updateFriendList）：index 是等级
/// </summary>
public class friend
{
    public string playid;
    public string name;
    public int index;
}
