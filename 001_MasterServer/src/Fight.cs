/// <summary>
/// 玩家手持状态: 空手 / 热武器 / 近战武器; 网络上以int或byte传
/// </summary>
public enum Fight
{
    EMPTY = 0,
    GUN = 1,
    SWORD = 2,
    //空手的其他写法
    Hand = EMPTY,
    NORMAL = EMPTY,
    NONE = EMPTY,
    NULL = EMPTY,
    NO = EMPTY,
}
