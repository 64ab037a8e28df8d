/// <summary>
/// 武器用途: 主武器(背包1号位)或副武器
/// </summary>
public enum E_weaponFunc
{
    Main = 0,
    Vice = 1,
    GUN = Main,
}
