/// <summary>
/// 狙击模式; 存档里以int存
/// </summary>
public enum ESnipermode
{
    e_SnipermodeOpen = 0,
    e_SnipermodeClose = 1,
    e_SnipermodeAutomatic = 2,
}
