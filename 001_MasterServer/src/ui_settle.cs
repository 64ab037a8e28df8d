/*
 * Shows and hides a single panel through UIManager and records each request in the static Isshow.
 * SwitchUIShow toggles based on that flag, so it reflects only this class's own calls, not changes
 * made elsewhere through UIManager. The lifecycle overrides only forward to BaseUI.
 */
using UnityEngine;
using UnityEngine.UI;

class ui_settle : BaseUI
{
    public ReloadingRoomAnimate _ReloadingRoomAnimate;

    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_weixin");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);

    static bool Isshow = false;
    public static void ShowOrHide(bool flag)
    {
        if (flag)
        {
            Singleton<UIManager>.Instance.showUI(_ReloadingRoomUIContext);
            Isshow = true;
        }
        else
        {
            Singleton<UIManager>.Instance.HideUI(_ReloadingRoomUIContext);
            Isshow = false;
        }
    }
    public static void SwitchUIShow()
    {
        if (Isshow)
            ShowOrHide(false);
        else
            ShowOrHide(true);
    }

    /// <summary>
    /// Unlike the other panels, this skips the context-stack check and goes straight to
    /// GetSingleUI.
    /// </summary>
    public static ui_settle getMe()
    {
        GameObject parent = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        ui_settle ui = parent.GetComponent<ui_settle>();
        return ui;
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
