/// <summary>
/// 造成伤害的来源
/// </summary>
public enum E_AttackObjType
{
    None = 0,
    e_player,
    e_HotWeapon,
    e_Bullet,
    e_coldweapon,
    e_Scenes,
}
