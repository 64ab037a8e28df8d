/*
 * The Korean share panel. It keeps ui_Share's single-choice group of PlatformBtn_Korea buttons and
 * its ShowOrHide and getMe pattern, but its share button always goes to Facebook.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
class ui_Share_Korea : BaseUI
{

    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_Share_Korea");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);
    [HideInInspector]
    public ReloadingRoomAnimate _ReloadingRoomAnimate;
    static bool Isshow = false;

    public Button m_ExitBtn;
    public Button m_ShareBtn;
    public PlatformBtn_Korea[] m_platformBtns;

    PlatformBtn_Korea m_curPlatformBtn;

    // Use this for initialization
    void Start()
    {
        m_ExitBtn.onClick.AddListener(OnClick_Exit);
        m_ShareBtn.onClick.AddListener(ShareBtn_Onclick);
        // m_platformBtns must have at least one element; element 0 starts chosen.
        SetCurPlatformBtn(m_platformBtns[0]);
    }

    #region UI状态样式
    public static void ShowOrHide(bool flag)
    {
        if (flag)
        {
            Singleton<UIManager>.Instance.showUI(_ReloadingRoomUIContext);
            Isshow = true;
        }
        else
        {
            Singleton<UIManager>.Instance.HideUI(_ReloadingRoomUIContext);
            Isshow = false;
        }
    }

    //ui界面打开结束
    public static ui_Share_Korea getMe()
    {
        GameObject obj = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        ui_Share_Korea ui = obj.GetComponent<ui_Share_Korea>();
        return ui;
    }
    #endregion 重载封装方法功能完善

    public void SetCurPlatformBtn(PlatformBtn_Korea platformBtn)
    {
        // The old choice loses its effect before the new one gains it, so clicking the same button
        // twice leaves it chosen.
        if (m_curPlatformBtn != null)
        {
            m_curPlatformBtn.CancelChoose();
        }

        m_curPlatformBtn = platformBtn;
        m_curPlatformBtn.SetChoose();
    }

    void ShareBtn_Onclick()
    {
        // The chosen button's m_index is not read here: every share goes to Facebook.
        OnClick_Facebook();
    }

    #region platform
    void OnClick_Facebook()
    {
        logMgr.log("Facebook分享");
        ShareMgr.getMe().FaceBook_ShareKorea();
    }

    #endregion platform

    void OnClick_Exit()
    {
        ShowOrHide(false);
    }
}
