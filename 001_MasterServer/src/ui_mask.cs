/*
 * A mask overlay with no behavior of its own: ShowOrHide opens or closes it through UIManager with
 * its static context, and the lifecycle overrides only call the base class.
 */
using UnityEngine;
using UnityEngine.UI;

using Newtonsoft.Json;


class ui_mask : BaseUI
{
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_mask");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);
    public ReloadingRoomAnimate _ReloadingRoomAnimate;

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

    /// <summary>
    /// Does not check the context stack first; it returns the component on whatever object
    /// UIManager holds for the type.
    /// </summary>
    public static ui_mask getMe()
    {
        GameObject obj = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        ui_mask comp = obj.GetComponent<ui_mask>();
        return comp;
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
