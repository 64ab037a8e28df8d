/*
 * Agreement screen with a static Isshow flag that records whether ShowOrHide last opened or closed
 * it; SwitchUIShow uses the flag to toggle. Pressing tongyi closes the screen and opens
 * ui_GameLogin.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_xinjiexieyi : BaseUI
{
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_xieyi");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);
    public ReloadingRoomAnimate _ReloadingRoomAnimate;

    public Button tongyi;

    /// <summary>
    /// Only ShowOrHide updates this flag; closes made directly through UIManager or ContextManager
    /// do not.
    /// </summary>
    private static bool Isshow = false;
    public static void ShowOrHide(bool flag)
    {   
        if (flag)
        {
            UIManager.getMe().showUI(_ReloadingRoomUIContext);
            Isshow = true;
        }
        else
        {
            UIManager.getMe().HideUI(_ReloadingRoomUIContext);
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

    public static UI_xinjiexieyi getMe()
    {
        // No open check here: GetSingleUI creates the object if none is cached, without
        // registering it in ContextManager.
        GameObject go = UIManager.getMe().GetSingleUI(_ReloadingRoomUIType);

        UI_xinjiexieyi ui = go.GetComponent<UI_xinjiexieyi>();

        return ui;
    }


    public void Start()
    {
        tongyi.onClick.AddListener(Onclick);
    }

    void Onclick()
    {
        // Closed before the login screen opens, so the login screen does not pause it.
        ShowOrHide(false);
        ui_GameLogin.ShowOrHide(true);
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

    /// <summary>
    /// Empty override, so resuming does not restore the raycast blocking that OnPause switched off.
    /// </summary>
    public override void OnResume(BaseContext context)
    {
    }

    public void OnDestroy()
    {
    }
}
