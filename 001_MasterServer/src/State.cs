/// <summary>
/// 玩家动作状态
/// </summary>
public enum State
{
    /// <summary>
    /// Values count up from 0, so back is 1 and death is 11.
    /// </summary>
    none = 0,
    back,
    forward,
    R_walk,
    L_walk,
    L_down,
    R_down,
    down,
    up,
    leftUp,
    rightUp,
    death,
}
