/// <summary>
/// 4v4 队伍; 网络上以byte传
/// </summary>
public enum ETeam
{
    红队 = 0,
    蓝队 = 1,
    Red = 红队,
    RedTeam = 红队,
}
