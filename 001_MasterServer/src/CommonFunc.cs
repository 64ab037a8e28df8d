/// <summary>
/// 公用小函数：武器归类、技能图标路径。
/// </summary>
public static class CommonFunc
{
    // e_weapon_jd_fu_num 之前是枪（有弹药，主武器，即 GUN），之后是近战副武器
    public static E_weaponFunc GetWeaponMain(E_WeaponType type)
    {
        // Only the enum value decides. For example, gun_laser (4) and None (0) count as Main,
        // while GoldHoop (201) and e_weapon_num count as Vice.
        if (type < E_WeaponType.e_weapon_jd_fu_num)
        {
            return E_weaponFunc.Main;
        }
        return E_weaponFunc.Vice;
    }

    //战斗里技能按钮的图标：该皮肤的主动技能图标
    public static string GetSkillIconPath(EPiFuType type)
    {
        return GetActiveSkillIconPathByID((int)type);
    }

    //皮肤 id 即 EPiFuType 的值
    public static string GetActiveSkillIconPathByID(int id)
    {
        // For example, id 3 gives ui_new/ui_new/skill/active_3; the path has no extension.
        return "ui_new/ui_new/skill/active_" + id;
    }

    public static string GetPassiveSkillIconPathByID(int id)
    {
        return "ui_new/ui_new/skill/passive_" + id;
    }
}
