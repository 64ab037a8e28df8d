/// <summary>
/// 我邀请的玩家（awardofplayer）：账号、等级、是否在线、是否达标
/// </summary>
public class people
{
    /// <summary>
    /// Until set, acc is null, level is 0 and both flags are false.
    /// </summary>
    public string acc;
    public int level;
    public bool isOnline;
    public bool flag;
}
