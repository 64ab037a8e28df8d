/*
 * Static show, hide and lookup helpers for the panel built from the Prefabs/ui/UI_LoginName
 * prefab, registered with UIManager through one static UIType and BaseContext pair.
 */
using UnityEngine;
using UnityEngine.UI;
using MasterServer;

public class UI_LoginName : BaseUI
{
    public ReloadingRoomAnimate _ReloadingRoomAnimate;//加载房间动画管理器
    /// <summary>
    ///profile 
    /// </summary>
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/UI_LoginName");
    /// <summary>
    /// The same context object is passed to showUI, HideUI and the lookup, so all three refer to
    /// one panel.
    /// </summary>
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);

    /// <summary>
    ///  show or hide//这里是有动画的
    /// </summary> 
    public static void ShowOrHide(bool flag)
    {
        if (flag)
        {
            Singleton<UIManager>.Instance.showUI(_ReloadingRoomUIContext);
            return;
        }
        Singleton<UIManager>.Instance.HideUI(_ReloadingRoomUIContext);
    }

    /// <summary>
    /// 获取实例对象
    /// </summary>
    /// <returns></returns>
    public static UI_LoginName getMe()
    {

        // Returns null while the context is not in ContextManager's _contextStack_Ex, so callers
        // must null-check before using the instance.
        if (!Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext))
        {
            return null;
        }
        GameObject ui_Profile_Ex = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        UI_LoginName mui_Profile_cs = ui_Profile_Ex.GetComponent<UI_LoginName>();
        return mui_Profile_cs;
    }

    #region 接口函数
    #endregion
}
