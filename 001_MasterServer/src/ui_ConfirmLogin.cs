/*
 * Confirm-login dialog offering three choices: enter the lobby, switch account, or switch server.
 * Entering the lobby shows a connecting message and changes to the Home scene. Once Home loads, it
 * sends getyuekalingqu and Sendgetgonggao and, for quick-login players, checks email binding.
 * Switching server clears the login state and shuts down the player websocket with its close
 * handler detached.
 */
using UnityEngine;
using UnityEngine.UI;
using Together;

public class ui_ConfirmLogin : BaseUI
{
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_ConfirmLogin");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);
    public ReloadingRoomAnimate _ReloadingRoomAnimate;

    public Button m_ConfirmLoginbtn;
    public Button m_ChangeAccontbtn;
    public Button m_ChangeServerbtn;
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
    /// Unlike the friend panels, there is no context-stack check before the lookup.
    /// </summary>
    public static ui_ConfirmLogin getMe()
    {

        GameObject curUi = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        var script = curUi.GetComponent<ui_ConfirmLogin>();
        return script;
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

    void Start()
    {
        m_ConfirmLoginbtn.onClick.AddListener(LoginHome);
        m_ChangeAccontbtn.onClick.AddListener(ChangeAccont_onclick);
        m_ChangeServerbtn.onClick.AddListener(ChangeServer_onclick);
    }

    /// <summary>
    /// 切换账号
    /// </summary>
    void ChangeAccont_onclick()
    {
        ShowOrHide(false);
        ui_GameLogin.ShowOrHide(true);
        LoginServerMgr.getMe().exit();
    }
    /// <summary>
    /// 切换服务器
    /// </summary>
    void ChangeServer_onclick()
    {
        ShowOrHide(false);
        ui_ChooseServer.ShowOrHide(true);

        // Resets both login flags and the websocket's first-connect flag before the shutdown.
        LoginServerMgr.getMe().m_loginServer = false;
        LoginServerMgr.getMe().m_islogin = false;
        MasterServer.playerwebsocketMgr.getMe().isFirstConnect = false;
        // The OnClose handler is removed before shutdown, so closing the socket here does not run
        // that handler.
        MasterServer.playerwebsocketMgr.getMe().getWS().OnClose -= MasterServer.playerwebsocketMgr.getMe().OnClose;
        MasterServer.playerwebsocketMgr.getMe().shutdown();
    }

    /// <summary>
    /// 回到大厅
    /// </summary>
    void LoginHome()
    {
        ui_netConnecting.setString("登录成功，切换到大厅！", null);
        Singleton<ScenesMgr>.Instance.chanageScene("切换到home", "Home", E_SceneType.e_home_scene, OnLoadSceneCallback);

    }
    /// <summary>
    /// Runs after the Home scene has loaded, so these requests go out from the lobby.
    /// </summary>
    void OnLoadSceneCallback()
    {

        LoginServerMgr.getMe().getyuekalingqu();
        LoginServerMgr.getMe().Sendgetgonggao();

        // The binding check runs only when local data exists and the last login was a quick login.
        // It sends the saved youxiang value with the player id as a string.
        if (DataMgr.getMe().m_localData != null)
            if (DataMgr.getMe().m_localData.isquicklogin)
            {
                //检测账号是否绑定邮箱处理
                LoginServerMgr.getMe().GetIsBangdingyouxiang(DataMgr.getMe().m_localData.youxiang, Account.getMe().getPlayId().ToString());
            }
    }

}
