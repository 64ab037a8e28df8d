/// <summary>
/// 拥有的道具: 数量和剩余回合
/// </summary>
public class PropUseData
{
    public int count;
    public int round;
}
