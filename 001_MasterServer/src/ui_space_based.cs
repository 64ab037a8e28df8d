/*
 * Wraps one panel in the shared UI stack. ShowOrHide shows or hides it through UIManager, and
 * getMe returns its component only when its context is in ContextManager's stack, otherwise null.
 * The OnEnter, OnExit, OnPause and OnResume overrides add nothing to the BaseUI versions.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_space_based : BaseUI
{
    public ReloadingRoomAnimate _ReloadingRoomAnimate;

    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_space_base");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);

    public static void ShowOrHide(bool flag)
    {
        if (flag)
        {
            Singleton<UIManager>.Instance.showUI(_ReloadingRoomUIContext);
        }
        else
        {
            Singleton<UIManager>.Instance.HideUI(_ReloadingRoomUIContext);
        }
    }

    public static ui_space_based getMe()
    {
        if (!Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext))
        {
            return null;
        }

        GameObject parent = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        ui_space_based ui = parent.GetComponent<ui_space_based>();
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
}
