/*
 * Shows a message panel through one static context shared by all callers. setString shows the
 * panel first and then writes the text through getMe. The lifecycle overrides only forward to
 * BaseUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_netConnecting_4v4 : BaseUI {

    public ReloadingRoomAnimate _ReloadingRoomAnimate;

    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_NetConnect_4v4");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);

    public Text _messageBox;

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


    /// <summary>
    /// Looks the panel up through UIManager.GetSingleUI without checking ContextManager first.
    /// </summary>
    public static ui_netConnecting_4v4 getMe()
    {

        GameObject go = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        ui_netConnecting_4v4 ui = go.GetComponent<ui_netConnecting_4v4>();
        return ui;
    }

    public static void setString(string str)
    {
        // The panel is shown before getMe, so the lookup happens after the context has been handed
        // to UIManager.
        ShowOrHide(true);
        ui_netConnecting_4v4.getMe()._messageBox.text = str;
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
