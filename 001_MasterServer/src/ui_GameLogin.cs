/*
 * Login choice screen with three routes: quick login with the device id, email login through the
 * UI_denglu panel, and repeating the last login from saved local data. Each route hides this
 * screen first, except a failed last-login check, which leaves it open with a message. The
 * lifecycle overrides only call the base class.
 */
using MasterServer;
using System;
using Together;
using UnityEngine;
using UnityEngine.UI;

class ui_GameLogin : BaseUI {

    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_GameLogin");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);
    [HideInInspector]
    public ReloadingRoomAnimate _ReloadingRoomAnimate;

    public Button m_QuickLoginBtn;
    public Button m_EmailLoginBtn;
    public Button m_LastLoginBtn;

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
    public static ui_GameLogin getMe()
    {

        GameObject curUi = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        var script = curUi.GetComponent<ui_GameLogin>();
        return script;
    }
    void Start() {
        m_QuickLoginBtn.onClick.AddListener(QuickLogin_Onclick);
        m_EmailLoginBtn.onClick.AddListener(EmailLogin_Onclick);
        m_LastLoginBtn.onClick.AddListener(LastLogin_Onclick);

    }

    void QuickLogin_Onclick() {
        ShowOrHide(false);
        // Quick login sends the device id to loginWeixin.
        String deviceId = DeviceID.Get();
        LoginServerMgr.getMe().loginWeixin(deviceId);
    }

    void EmailLogin_Onclick() {
        ShowOrHide(false);
        UI_denglu.ShowOrHide(true);

    }



    void LastLogin_Onclick() {

        // Missing local data, or a null or empty youxiang, means there is nothing to repeat, and
        // the screen stays up.
        if (DataMgr.getMe().m_localData == null || DataMgr.getMe().m_localData.youxiang == null || DataMgr.getMe().m_localData.youxiang == string.Empty)
        {
            ui_messageBox2.getMe().setString("您上次并未登录！");

        }
        else {
            ShowOrHide(false);

            // For a quick-login account, the saved youxiang value goes to loginWeixin where quick
            // login would pass the device id. Otherwise the saved youxiang and mima go to
            // YouxiangLogin along with the current device id.
            if (DataMgr.getMe().m_localData.isquicklogin) {
                LoginServerMgr.getMe().loginWeixin(DataMgr.getMe().m_localData.youxiang);

            }
            else {

                LoginServerMgr.getMe().YouxiangLogin(DataMgr.getMe().m_localData.youxiang, DataMgr.getMe().m_localData.mima, DeviceID.Get());
            }
        }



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
