/// <summary>
/// 鲨鱼boss状态
/// </summary>
public enum E_SharkState
{
    /// <summary>
    /// Values count up from 0 in declaration order, ending with e_EndDown at 6.
    /// </summary>
    e_MoveLeft = 0,
    e_MoveRight,
    e_LeftUp,
    e_RightUp,
    e_LeftDown,
    e_RightDown,
    e_EndDown,
}
