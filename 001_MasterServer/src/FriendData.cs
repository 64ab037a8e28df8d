/// <summary>
/// 好友列表的一行：identity 1 好友 0 黑名单，state 1 在线 0 离线，fightstate 1 空闲 0 战斗中
/// </summary>
public class FriendData
{
    public string id;
    public string Name;
    public string level;
    public int identity;
    public int state;
    public int fightstate;
}
