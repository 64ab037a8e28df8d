/// <summary>
/// 看广告的奖励类型
/// </summary>
public enum E_AdmobType
{
    Tili = 0,
    Witch,
    Gold,
    Pifu,
}
