/*
 * Player info panel. Start loads the saved icon, wires the icon, name and close buttons, requests
 * the yueka info and hides m_bangding when LoginServerMgr reports isbangding. Update then copies
 * the name, level, experience, gold and m_YueKaShengYuDay from Account into the texts and slider
 * every frame, so changes made elsewhere, such as a rename in UI_Name, show without a refresh
 * call. UpdateIcon repeats the icon lookup for use after the icon changes.
 */
using UnityEngine;
using UnityEngine.UI;
using PSERVER;

public class ui_PlayerInfo : BaseUI
{
    public ReloadingRoomAnimate _ReloadingRoomAnimate;//加载房间动画管理器



    public Image m_Icon;
    public Text _Name;

    /// <summary>
    ///profile 
    /// </summary>
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_PlayerInfo");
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
    public static ui_PlayerInfo getMe()
    {

        // Returns null while the panel's context is not on ContextManager's stack.
        if (!Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext))
        {
            return null;
        }
        GameObject ui_Profile_Ex = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        ui_PlayerInfo mui_Profile_cs = ui_Profile_Ex.GetComponent<ui_PlayerInfo>();
        return mui_Profile_cs;
    }

    public Button m_ChangeIconBtn;
    public Button m_ChangeNameBtn;
    public Text m_Level;
    public Slider m_Slider;
    public Text m_Gold;
    public Button m_CloseBtn;


    public Text m_yuekaday;

    public Button m_bangding;

    // Use this for initialization
    public void Start()
    {
        // The saved m_CurIconPath is a key into IconDataMgr's _map_yuan_fang, whose value is the
        // Resources path of the sprite.
        m_Icon.sprite = Resources.Load<Sprite>(IconDataMgr.getMe()._map_yuan_fang[DataMgr.getMe().m_Data.m_CurIconPath]);
        m_ChangeIconBtn.onClick.AddListener(OnChangeIconBtnClick);
        m_ChangeNameBtn.onClick.AddListener(OnChangeNameBtnClick);
        m_CloseBtn.onClick.AddListener(OnCloseBtnClick);

        // The yueka info is only requested here; the remaining-days text is read from Account in
        // Update.
        LoginServerMgr.getMe().getyuekaInfo();

        if (LoginServerMgr.getMe().isbangding)
        {
            m_bangding.gameObject.SetActive(false);
        }

    }
    private void OnChangeIconBtnClick()
    {
        ui_IconPanel.ShowOrHide(true);

    }

    /// <summary>
    /// Opens UI_Name, whose ShowOrHide also hides the room list.
    /// </summary>
    private void OnChangeNameBtnClick()
    {
        UI_Name.ShowOrHide(true);
    }
    private void OnCloseBtnClick()
    {

        ShowOrHide(false);
    }
    // Update is called once per frame
    void Update()
    {
        _Name.text = Account.getMe().getPlayerName();
        m_Level.text = Account.getMe().m_playerlevel.ToString();
        // The slider value is the current experience divided by the maximum experience for the
        // current level from LevelControl.
        m_Slider.value = (Account.getMe().m_playercurexp / LevelControl.getMe().GetMaxExpByLevel(Account.getMe().m_playerlevel));
        m_Gold.text = Account.getMe().m_gold.ToString();

        m_yuekaday.text = Account.getMe().m_YueKaShengYuDay.ToString();
    }
    public void UpdateIcon()
    {
        // Same lookup as in Start; call it after m_CurIconPath changes so the image follows the
        // saved choice.
        string pngIconresPath_Ex = IconDataMgr.getMe()._map_yuan_fang[DataMgr.getMe().m_Data.m_CurIconPath];

        m_Icon.sprite = Resources.Load<Sprite>(pngIconresPath_Ex);

    }

    /// <summary>
    /// 接口函数实现
    /// </summary>
    #region 接口函数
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
    #endregion

  
	
 
}
