/// <summary>
/// 乌龟boss状态
/// </summary>
public enum E_TortoiseState
{
    e_Idle = 0,
    e_MoveLeft,
    e_MoveRight,
    e_Attack,
}
