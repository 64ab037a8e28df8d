/*
 * The share panel. Its platform buttons form a single-choice group tracked in m_curPlatformBtn,
 * with the first button chosen on Start. The share button dispatches on the chosen button's
 * m_index to the matching ShareMgr call. ShowOrHide shows or hides the prefab through UIManager
 * and records the result in Isshow.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
class ui_Share : BaseUI
{

    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_Share");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);
    [HideInInspector]
    public ReloadingRoomAnimate _ReloadingRoomAnimate;
    static bool Isshow = false;

    public Button m_ExitBtn;
    public Button m_ShareBtn;
    public PlatformBtn[] m_platformBtns;

    PlatformBtn m_curPlatformBtn;

    // Use this for initialization
    void Start()
    {
        m_ExitBtn.onClick.AddListener(OnClick_Exit);
        m_ShareBtn.onClick.AddListener(ShareBtn_Onclick);
        // m_platformBtns must have at least one element; preselecting element 0 gives the share
        // button a target from the start.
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
    public static ui_Share getMe()
    {
        // Unlike ui_Setting.getMe, no check is made that the panel is open before the lookup.
        GameObject obj = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        ui_Share ui = obj.GetComponent<ui_Share>();
        return ui;
    }
    #endregion 重载封装方法功能完善

    public void SetCurPlatformBtn(PlatformBtn platformBtn)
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
        // Index mapping: 0 WeChat Moments, 1 QQ, 2 QZone, 3 Sina Weibo, 4 WeChat; any other index
        // does nothing.
        switch (m_curPlatformBtn.m_index)
        {
            case 0:
                OnClick_WeChatMoments();
                break;
            case 1:
                OnClick_QQ();
                break;
            case 2:
                OnClick_Qzone();
                break;
            case 3:
                OnClick_SinaWeibo();
                break;
            case 4:
                OnClick_Wechat();
                break;
        }
    }

    #region platform
    void OnClick_QQ()
    {
        logMgr.log("qq分享");
        ShareMgr.getMe().QQ_Share();
    }

    void OnClick_Qzone()
    {
        logMgr.log("qq空间分享");
        ShareMgr.getMe().Qzone_Share();
    }

    void OnClick_Wechat()
    {
        logMgr.log("微信分享分享");
        ShareMgr.getMe().Wechat_Share();
    }

    void OnClick_WeChatMoments()
    {
        logMgr.log("微信朋友圈分享");
        ShareMgr.getMe().WeChatMoments_Share();
    }

    void OnClick_SinaWeibo()
    {
        logMgr.log("新浪微博分享");
        ShareMgr.getMe().SinaWeibo_Share();
    }
    #endregion platform

    void OnClick_Exit()
    {
        ShowOrHide(false);
    }
}
