/// <summary>
/// 被击方式; 网络上以byte传
/// </summary>
public enum BeijiMode
{
    e_0 = 0,
    e_1 = 1,
    e_2 = 2,
}
