/*
 * An avatar picker panel shown and hidden through UIManager. Start gathers the child Icon
 * components and fills them by position from IconDataMgr, hiding any extras. It then hides every
 * border except the one at the saved selection index. Icons report clicks back through
 * getMe().UpdateBorder. Yes refreshes the main scene and player info avatars, copies the chosen
 * path to the Account, saves and closes. No saves and closes without refreshing those displays,
 * although a click has already written the choice into the data and the Account.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_IconPanel : BaseUI
{
  

    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_touxiang");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);
    public ReloadingRoomAnimate _ReloadingRoomAnimate;


    Icon[] icons;

    public Button yes;
    public Button no;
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
    /// Fetches the live panel from UIManager; Icon.OnClick calls this, so it is used while the
    /// panel is open.
    /// </summary>
    public static ui_IconPanel getMe()
    {

        GameObject go = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        ui_IconPanel panel = go.GetComponent<ui_IconPanel>();
        return panel;
    }

    public void Start()
    {
        icons = GetComponentsInChildren<Icon>();
        yes.onClick.AddListener(OnYesBtnClick);
        no.onClick.AddListener(OnNoBtnClick);

        InitIconUI();
        // Borders other than the saved index are hidden; the saved one keeps whatever state the
        // prefab gave it.
        UpdateBorder(DataMgr.getMe().m_Data.m_SelectIconBorderIndex);
    }

    private void InitIconUI()
    {
        for (int i = 0; i < icons.Length; i++)
        {
            if (i < IconDataMgr.getMe().icons.Count)
            {
                icons[i].SetIcon(IconDataMgr.getMe().icons[i].IconPath);
                icons[i].m_IconIndex = i;
            }
            else
            {
                icons[i].HideIcon();
            }
        }
    }

    /// <summary>
    /// This only hides borders. The border at index is turned on by the clicked Icon itself, and is
    /// left untouched here.
    /// </summary>
    public void UpdateBorder(int index)
    {
        for (int i = 0; i < icons.Length; i++)
        {
            if (index == i)
            {
                continue;
            }
            icons[i].HideBorder();
        }
    }

  
    /// <summary>
    /// The displays are refreshed before saving, and each only if its UI currently exists.
    /// </summary>
    private void OnYesBtnClick()
    {
        if (ui_MainScene.getMe() != null)
        {
            ui_MainScene.getMe().GetComponentInChildren<PlayerDataUI>().UpdateIconImage();

        }
        if (ui_PlayerInfo.getMe() != null)
        {
            ui_PlayerInfo.getMe().GetComponentInChildren<ui_PlayerInfo>().UpdateIcon();

        }
        Account.getMe().m_touxiang = DataMgr.getMe().m_Data.m_CurIconPath;
        DataMgr.getMe().SaveData();
        ShowOrHide(false);
    }

    private void OnNoBtnClick()
    {
        DataMgr.getMe().SaveData();
        ShowOrHide(false);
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
