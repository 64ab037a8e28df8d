/*
 * Controls the room search panel. ShowOrHide(true) shows it through UIManager and then hides the
 * room list, while hiding touches only this panel. getMe returns null unless the panel's context
 * is in ContextManager's stack, and SettipActive turns on the mimacuowu object. The lifecycle
 * overrides only forward to BaseUI.
 */
using UnityEngine;
using UnityEngine.UI;

class ui_searchRoom : BaseUI
{
    public ReloadingRoomAnimate _ReloadingRoomAnimate;

    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_sousuo");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);

    public GameObject mimacuowu;//密码错误

    public static void ShowOrHide(bool flag)
    {
        if (flag)
        {
            Singleton<UIManager>.Instance.showUI(_ReloadingRoomUIContext);
            // Hiding the list also resets p2pPing, so room pinging stops while the search panel is
            // open.
            ui_roomlist.ShowOrHide(false);
        }
        else
        {
            Singleton<UIManager>.Instance.HideUI(_ReloadingRoomUIContext);
        }
    }

    public static ui_searchRoom getMe()
    {
        if (!Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext))
        {
            return null;
        }

        GameObject parent = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        ui_searchRoom ui = parent.GetComponent<ui_searchRoom>();
        return ui;
    }

    public void SettipActive()
    {
        mimacuowu.SetActive(true);
    }

    public void Start()
    {
        
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
    }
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
