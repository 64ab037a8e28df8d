/*
 * A panel showing a weapon's icon and name. ShowOrHide opens or closes it through UIManager, but
 * never opens it while ui_4v4Pipei reports being shown. getMe returns the instance only while its
 * context is registered, else null. ShowWeaponInfo loads the icon sprite from Resources using the
 * path ItemResDataMgr gives for the type, and sets the name; the weaponInfo text is never written
 * here. The lifecycle overrides only forward to BaseUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_WeaponInfo : BaseUI
{
    
    public ReloadingRoomAnimate _ReloadingRoomAnimate;
	public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_WeaponInfo");
	public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);


    public Image weaponIcon;
    public Text weaponName;
    public Text weaponInfo;

	public static void ShowOrHide(bool flag)
	{
		if (flag)
		{
            if (ui_4v4Pipei.isShow()) return;

			Singleton<UIManager>.Instance.showUI(_ReloadingRoomUIContext);
		}
		else
		{
			Singleton<UIManager>.Instance.HideUI(_ReloadingRoomUIContext);
		}
	}

    //获取当前ui
    public static ui_WeaponInfo getMe()
    {
        if (Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext))
        {
            GameObject go = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
            ui_WeaponInfo ui = go.GetComponent<ui_WeaponInfo>();
            return ui;
        }
        return null;
    }

    /// <summary>
    /// Reach this through getMe after showing the panel; getMe is null while the panel is hidden,
    /// and Resources.Load yields null if the path has no sprite.
    /// </summary>
    public void ShowWeaponInfo(E_WeaponType type)
    {
        weaponIcon.sprite = Resources.Load<Sprite>(ItemResDataMgr.getMe().GetWeaponicon_Mall(type));
        weaponName.text = ItemResDataMgr.getMe().GetWeaponName(type);
    }

    
    public void Start()
    {      
        
    }    


	//处理新场景
	public override void OnEnter(BaseContext context)
	{
		base.OnEnter(context);
	}

	//处理退出场景
	public override void OnExit(BaseContext context)
	{
		base.OnExit(context);
	}

	public override void OnPause(BaseContext context)
	{		
		base.OnPause(context);
	}

	public override void OnResume(BaseContext context)
	{
		base.OnResume(context);
	}
	public void OnDestroy()
	{
		
	}
}
