/*
 * Loading screen opened and closed through the UI manager. Showing it also hides the room list,
 * while hiding it touches nothing else. getMe looks up the instance without checking the context
 * stack. The lifecycle overrides, Start and OnDestroy add no behavior of their own.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_Loading : BaseUI
{

    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_loading");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);
    public ReloadingRoomAnimate _ReloadingRoomAnimate;

    public static void ShowOrHide(bool flag)
    {
        if (flag)
        {
            Singleton<UIManager>.Instance.showUI(_ReloadingRoomUIContext);
            // The room list is closed in the same call, so callers opening the loading screen need
            // not hide it themselves.
            ui_roomlist.ShowOrHide(false);
        }
        else
        {
            Singleton<UIManager>.Instance.HideUI(_ReloadingRoomUIContext);
        }
    }
    public static ui_Loading getMe()
    {

        GameObject curUi = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        var script = curUi.GetComponent<ui_Loading>();
        return script;
    }

    // Use this for initialization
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
