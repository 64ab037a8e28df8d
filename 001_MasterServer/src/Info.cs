/// <summary>
/// 邀请信息
/// </summary>
public class Info
{
}
