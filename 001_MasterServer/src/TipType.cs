/// <summary>
/// 提示框类型
/// </summary>
public enum TipType
{
    Message = 0,
    ExpGold = 1,
}
