/// <summary>
/// 朝向
/// </summary>
public enum Face
{
    left = 0,
    right = 1,
    Left = left,
    e_Right = right,
}
