/*
 * Weapon slot widget showing an icon and ammo text. SetWeapon treats e_weapon_num as an empty slot
 * and picks the mall or regular icon path by the flag. UpdateBulletCount blanks the text for types
 * ordered at or after e_weapon_jd_fu_num.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 带武器信息的ui脚本
/// </summary>
public class weaponGrid4v4 : MonoBehaviour
{
    public E_WeaponType m_weapon;			//显示的武器id
    public Image m_weaponIcon;			//显示的武器图标
    public GameObject m_border;				//当前武器的边框
    public Text m_bulletCount;			//弹药数量

    /// <summary>
    /// 设置武器信息
    /// </summary>
    public void SetWeapon(E_WeaponType t, bool zhu)
    {
        m_weapon = t;
        // The e_weapon_num sentinel hides the icon but leaves the old sprite assigned.
        if (m_weapon == E_WeaponType.e_weapon_num)
        {
            m_weaponIcon.gameObject.SetActive(false);
        }
        else
        {
            m_weaponIcon.gameObject.SetActive(true);
            if (zhu)
            {
                m_weaponIcon.sprite = Resources.Load<Sprite>(ItemResDataMgr.getMe().GetWeaponicon_Mall(m_weapon));
            }
            else
            {
                m_weaponIcon.sprite = Resources.Load<Sprite>(ItemResDataMgr.getMe().GetWeaponIcon(m_weapon));
            }
        }
    }

    /// <summary>
    /// 更新武器弹药数量
    /// </summary>
    public void UpdateBulletCount(int count,int totalcount)
    {
        //近战武器没有子弹信息
        if (m_weapon >= E_WeaponType.e_weapon_jd_fu_num)
        {
            m_bulletCount.text = string.Empty;
            return;
        }
        // For example, count 12 and totalcount 90 display "12/90".
        m_bulletCount.text = count.ToString()+"/"+totalcount.ToString();
    }
}
