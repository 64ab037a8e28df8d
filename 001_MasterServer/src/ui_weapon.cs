/*
 * Weapon shop panel for one slot type. setWeapon sets the type, shows the matching free weapon in
 * the "item" child, requests owned weapons, adds one grid per listed weapon and locks the grids.
 * setWeaponOwered_callback hands the owned list to each grid and unlocks them. BorderShowOrHide
 * keeps a single highlighted grid. Confirm and close both hide the panel and pass type, current
 * weapon and the weekly-free flag to ui_4v4Pipei.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// 武器商城界面
/// </summary>
public class ui_weapon : BaseUI
{
    //武器类型0，主武器，1：副武器
    int type;
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_weapon");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);
    [HideInInspector]
    public ReloadingRoomAnimate _ReloadingRoomAnimate;

    /// <summary>
    /// 初始化用滚轮
    /// </summary>
    public Weaponscrolview m_Weaponscrolview;
    /// <summary>
    /// 武器格子的父节点
    /// </summary>
    public Transform parent;
    /// <summary>
    /// Set through SetCurWeapon, for example by the purchase dialog; until then it holds the enum's
    /// zero value.
    /// </summary>
    E_WeaponType m_curweapontype;

    /// <summary>
    /// 确定按钮
    /// </summary>
    public Button quedingBtn;
    public Button closeBtn;
    /// <summary>
    /// Starts true; the purchase dialog sets it false after a successful buy.
    /// </summary>
    bool m_isweekfree=true;

    void Start()
    {
        quedingBtn.onClick.AddListener(Onqueding);
        closeBtn.onClick.AddListener(Onclose);
    }


    public static void ShowOrHide(bool flag)
    {
        if (flag == true)
        {
            Singleton<UIManager>.Instance.showUI(_ReloadingRoomUIContext);
        }
        else
        {
            Singleton<UIManager>.Instance.HideUI(_ReloadingRoomUIContext);
        }
    }
    public static ui_weapon getMe()
    {
        if (!Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext))
        {
            return null;
        }
        //获取存储该界面的GameObject
        GameObject obj = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        if (obj == null) return null;
        ui_weapon _instance = obj.GetComponent<ui_weapon>();
        if (_instance == null) return null;
        //返回这个ui_weapon 的 _instance 脚本
        return _instance;
    }

    public void setWeapon(int _type, List<E_WeaponType> lists)
    {

        // type must be assigned before setweeksweapon, which reads it to choose the main or
        // secondary weapon.
        type = _type;
        setweeksweapon();
        // Grids are added and locked after this request is sent; setWeaponOwered_callback is what
        // unlocks them.
        MasterServer.msg_updateWeapon.getMe().send("weapon");
        for (int i = 0; i < lists.Count; i++)
        {
            // AddGrid is called for each entry, and nothing here clears grids from an earlier
            // call.
            m_Weaponscrolview.AddGrid(lists[i]);      
        }
        setbtnactive_false();
    }

    public void setWeaponOwered_callback(MasterServer.weapon[] weapons)
    {
        // GetComponentsInChildren skips inactive objects by default, so hidden grids are neither
        // updated nor unlocked.
        WeaponGridMall[] grids = parent.GetComponentsInChildren<WeaponGridMall>();
        for (int i = 0; i < grids.Length; i++)
        {
            grids[i].SetWeaponcall_back(weapons);
            grids[i].setweaponcanbuy();
        }
        setbtnactive_true();
    }
    public void setbtnactive_false()
    {
        WeaponGridMall[] grids = parent.GetComponentsInChildren<WeaponGridMall>();
        for (int i = 0; i < grids.Length; i++)
        {         
            grids[i].GetComponent<Button>().interactable = false;
        }
    }
    public void setbtnactive_true()
    {
        WeaponGridMall[] grids = parent.GetComponentsInChildren<WeaponGridMall>();
        for (int i = 0; i < grids.Length; i++)
        {
            grids[i].GetComponent<Button>().interactable = true;
        }
    }
    public void SetCurWeapon(E_WeaponType type)
    {
        m_curweapontype = type;
    }

    public void Setweeksfree(bool _isweek)
    {
        m_isweekfree = _isweek;
    }
    public void setweeksweapon()
    {
        if(type == 0)
        {
            // Any type other than 0 or 1 leaves the "item" slot unchanged.
            transform.Find("item").GetComponent<WeaponGridMall>().SetWeapon(Weapom_weekfree.getMe().getzhuwuqi(),true);
        }
        else if(type ==1)
        {
            transform.Find("item").GetComponent<WeaponGridMall>().SetWeapon(Weapom_weekfree.getMe().getfuwuqi(), true);
        }
        
    }

    public void BorderShowOrHide(WeaponGridMall mall)
    {
        // The search covers the whole panel, not just parent, so the weekly-free "item" grid is
        // part of the single highlight.
        WeaponGridMall[] _grids = GetComponentsInChildren<WeaponGridMall>();
        for (int i = 0; i < _grids.Length; i++)
        {
            if (mall.Equals(_grids[i]))
            {
                _grids[i].ShowBorder();
            }
            else
            {
                _grids[i].HideBorder();
            }
        }

    }
    void Onqueding()
    {
        ShowOrHide(false);
        ui_4v4Pipei.getMe().Setweapon(type,m_curweapontype,m_isweekfree);
    }
    void Onclose()
    {
        // Close applies the selection exactly as confirm does.
        ShowOrHide(false);
        ui_4v4Pipei.getMe().Setweapon(type, m_curweapontype, m_isweekfree);
    }
}
