/// <summary>
/// 武器类型; 网络上以int传, item_config.json 的武器id即其数值, weapon_config.json 的键即其名字
/// </summary>
public enum E_WeaponType
{
    None = 0,
    //热武器(有弹药)
    gun_fanbao,
    SpaceGun,
    Shooter,
    gun_laser,
    e_weapon_jd_fu_num = 200,   //此值及以后为近战武器(没有子弹信息); 拾取时 200 以下为枪
    GoldHoop,
    e_weapon_num,               //武器数量, 武器格以此表示空
}
