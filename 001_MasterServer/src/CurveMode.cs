/// <summary>
/// 近战武器挥动曲线
/// </summary>
public enum CurveMode
{
    Mode_1 = 0,
    Mode_2 = 1,
}
