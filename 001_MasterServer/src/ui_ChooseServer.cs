/*
 * Lets the player pick a game server on the login scene and then connects to it. Start asks
 * LoginServerMgr for the server list. UpdateServerList fills the dropdown from the array it is
 * given, enables the confirm button, and selects the server whose name was saved, or the first
 * one. Dropdown changes update the static m_curServer and save its name. Confirm applies that
 * server's data path and settings, opens a websocket to its login address and hides the screen.
 * Because m_curServer is static, it is still there after the screen is gone.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;


public class ui_ChooseServer : BaseUI
{
    /// <summary>
    /// The static type and context identify the single instance, so ShowOrHide and getMe work
    /// without holding a reference.
    /// </summary>
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_ChooseServer");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);

    [HideInInspector]
    public ReloadingRoomAnimate _ReloadingRoomAnimate;

    public Button m_Queding;
    public Dropdown m_dropDownItem;

    public static ServerInfo m_curServer;
    ServerInfo[] m_serverInfos;

    Text text;

    public static void ShowOrHide(bool flag)
    {    
        // A show request is ignored unless the active scene is named "login"; hide requests always
        // go through.
        if (flag)
        {
            // 不在登陆界面显示UI	 
            if(SceneManager.GetActiveScene().name != "login")
            {
                return;
            }
            Singleton<UIManager>.Instance.showUI(_ReloadingRoomUIContext);
        }
        else
        {
            Singleton<UIManager>.Instance.HideUI(_ReloadingRoomUIContext);
        } 
    }

    /// <summary>
    /// Returns null unless the context is in the context manager's map; otherwise it fetches the
    /// component from the object UIManager shows.
    /// </summary>
    public static ui_ChooseServer getMe()
    {
        if (Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext))
        {
            GameObject go = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
            ui_ChooseServer ui = go.GetComponent<ui_ChooseServer>();
            return ui;
        }
        return null;
    }

    //处理新场景
    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
	}
	//处理退出场景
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
        LoginServerMgr.getMe().getServerlist();

        m_dropDownItem.onValueChanged.AddListener(Dropdown_OnValueChanged);

        m_Queding.onClick.AddListener(Queding_onClick);

        // The button stays disabled until UpdateServerList has filled the list, so confirm cannot
        // be pressed before a server exists.
        m_Queding.interactable = false;
    }


    public void UpdateServerList(ServerInfo[] serverInfos)
    {
        m_serverInfos = serverInfos;

        // Old options are cleared first, so repeated calls rebuild the list and never append
        // duplicates.
        m_dropDownItem.options.Clear();

        for(int i = 0; i < m_serverInfos.Length; i++)
        {
            Dropdown.OptionData op = new Dropdown.OptionData();
            op.text = m_serverInfos[i].ServerName;
            m_dropDownItem.options.Add(op);
        }

        m_Queding.interactable = true;

        // For example, if the saved name equals entry 1's ServerName, value becomes 1, m_curServer
        // is serverInfos[1], and the method returns without saving again because the name already
        // matches.
        for (int i = 0; i < m_serverInfos.Length; i++)
        {
            if (DataMgr.getMe().m_ServerAndLanguageData.m_servername == m_serverInfos[i].ServerName)
            {
                m_dropDownItem.captionText.text = m_serverInfos[i].ServerName;
                m_dropDownItem.value = i;

                m_curServer = m_serverInfos[i];

                return;
            }
        }

        // This is the fallback when no saved name matches, and it assumes at least one server;
        // with an empty array, options[0] throws.
        m_dropDownItem.captionText.text = m_dropDownItem.options[0].text;
        m_curServer = m_serverInfos[0];

        DataMgr.getMe().m_ServerAndLanguageData.m_servername = m_curServer.ServerName;
        DataMgr.getMe().SaveData_ServerAndLanguage();
    }

    void Dropdown_OnValueChanged(int val)
    {
        // val indexes m_serverInfos directly, because the options were added in array order.
        m_curServer = m_serverInfos[val];

        DataMgr.getMe().m_ServerAndLanguageData.m_servername = m_curServer.ServerName;
        DataMgr.getMe().SaveData_ServerAndLanguage();
    }



    void Queding_onClick()
    {
        ui_netConnecting_4v4.setString("连接服务器中...");       
        // The data path and server settings are applied before the connect call is made.
        DataMgr.getMe().localDataPath = m_curServer.DataPath;

        CommonConstants.SetServerInfo(m_curServer);

        // Uses the IPv6 login address when the network reports IPv6, otherwise the IPv4 one; the
        // port is the same either way.
        if (GetNetStyle.IsIpv6())
        {
            MasterServer.playerwebsocketMgr.getMe().connent(m_curServer.loginIPV6, m_curServer.loginport);
        }
        else
        {
            MasterServer.playerwebsocketMgr.getMe().connent(m_curServer.loginIP, m_curServer.loginport);
        }

        ShowOrHide(false);
    }
}
