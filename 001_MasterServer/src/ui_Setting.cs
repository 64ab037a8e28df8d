/*
 * A BaseUI shell for the settings panel. ShowOrHide asks UIManager to show or hide the
 * Prefabs/ui/ui_Setting prefab through a shared static context. getMe returns the component only
 * while that context is present in ContextManager's _contextStack_Ex, and returns null otherwise.
 * The lifecycle overrides only pass through to BaseUI.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
class ui_Setting : BaseUI
{

    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_Setting");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);
    public ReloadingRoomAnimate _ReloadingRoomAnimate;
    static bool Isshow = false;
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

    //ui界面打开结束
    public static ui_Setting getMe()
    {
        // Callers must handle null whenever the panel is not open.
        if (!Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext))//界面没有打开
        {
            return null;
        }
        GameObject obj = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        ui_Setting ui = obj.GetComponent<ui_Setting>();
        return ui;
    }

    // Use this for initialization
    public void Start()
    {

    }

    #region 重载BseUI方法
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
    #endregion 重载封装方法功能完善
    public void OnDestroy()
    {
    }

}
