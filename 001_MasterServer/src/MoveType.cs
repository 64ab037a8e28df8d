/// <summary>
/// 障碍物移动方式
/// </summary>
public enum MoveType
{
    单方向左右 = 0,
    单方向上下,
    双方向上下,
    双方向左右,
}
