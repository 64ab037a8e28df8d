/// <summary>
/// 公用小函数：武器归类、技能图标路径。
/// </summary>
public static class CommonFunc
{
    // 按 E_WeaponType 的分段归类：e_weapon_num 之前是枪（GUN），
    // e_weapon_num 与 e_weapon_jd_fu_num 之间是主武器（Main），e_weapon_jd_fu_num 起是近战副武器（Vice，没有子弹）
    public static E_weaponFunc GetWeaponMain(E_WeaponType type)
    {
        if (type >= E_WeaponType.e_weapon_jd_fu_num)
        {
            return E_weaponFunc.Vice;
        }
        if (type > E_WeaponType.e_weapon_num)
        {
            return E_weaponFunc.Main;
        }
        return E_weaponFunc.GUN;
    }

    //战斗里技能按钮的图标：该皮肤的主动技能图标
    public static string GetSkillIconPath(EPiFuType type)
    {
        return GetActiveSkillIconPathByID((int)type);
    }

    //皮肤 id 即 EPiFuType 的值
    public static string GetActiveSkillIconPathByID(int id)
    {
        return "ui_new/ui_new/skill/active_" + id;
    }

    public static string GetPassiveSkillIconPathByID(int id)
    {
        return "ui_new/ui_new/skill/passive_" + id;
    }
}
