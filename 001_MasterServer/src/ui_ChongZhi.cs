/*
 * Recharge popup that gathers every ChongZhiBtn beneath it in Awake and lets one be highlighted
 * through ShowBroder. While the account's m_Limittili equals 1, it disables the last button on
 * every frame. Closing shows ui_Skin again when m_IsUIContext is set, then hides this popup
 * through UIManager. getMe fetches the prefab's single instance from UIManager without checking
 * the context stack.
 */
#region  命名空间自动生成
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
#endregion

/// <summary>
/// ui_ChongZhi类
/// </summary>
public class ui_ChongZhi : BaseUI
{
    /// <summary>
    /// _ReloadingRoomUIType RoomUI类型
    /// </summary>
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_chargeMoney_Google");
    /// <summary>
    /// _ReloadingRoomUIContext 上下文RoomUI
    /// </summary>
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);
    /// <summary>
    /// _ReloadingRoomAnimate 动画RoomUI
    /// </summary>
    public ReloadingRoomAnimate _ReloadingRoomAnimate = null;
    public fenbemex_Product m_CurData;
    ChongZhiBtn[] m_btns;
    public Button m_closeBtn;
    ///<summary>
    /// 当前是否弹出了本界面
    ///</summary>
    [HideInInspector]
    public bool m_IsUIContext;

    /// <summary>
    /// ShowOrHide(bool)
    /// </summary>
    public static void ShowOrHide(bool flag)
    {
        if (flag)
            Singleton<UIManager>.Instance.showUI(_ReloadingRoomUIContext);
        else
            Singleton<UIManager>.Instance.HideUI(_ReloadingRoomUIContext);

    }
    /// <summary>
    /// 获得当前
    /// </summary>
    public static ui_ChongZhi getMe()
    {
        GameObject obj = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        ui_ChongZhi _ui_ChongZhi = obj.GetComponent<ui_ChongZhi>();
        return _ui_ChongZhi;
    }
    #region LifeCircle

    public void Awake()
    {
        // Buttons are gathered once, in hierarchy order. Update relies on that order to pick the
        // last one.
        m_btns = this.GetComponentsInChildren<ChongZhiBtn>();
        m_closeBtn.onClick.AddListener(OnCloseBtnClick);
        Init();
    }
    /// <summary>
    /// Init this instance.
    /// </summary>
    void Init()
    {
        
    }

    void OnCloseBtnClick()
    {
        // When m_IsUIContext is set, ui_Skin is shown before this popup hides.
        if(m_IsUIContext)
        {
           ui_Skin.ShowOrHide(true);
        }
        ShowOrHide(false);
    }

    /// <summary>
    /// Turns on the border of the passed button only. Every other button loses its border and has
    /// m_bSelect cleared; the passed button's m_bSelect is left as it is. Equals matches the same
    /// component instance.
    /// </summary>
    public void ShowBroder(ChongZhiBtn ChongZhiBtn)
    {
        for(int i = 0; i < m_btns.Length; i++)
        {
            if (m_btns[i].Equals(ChongZhiBtn))
            {
                m_btns[i].m_Border.gameObject.SetActive(true);
            }
            else
            {
                m_btns[i].m_Border.gameObject.SetActive(false);
                m_btns[i].m_bSelect = false;
            }
        }
    }

    private void Update()
    {
        if(Account.getMe().m_Limittili == 1)
        {
            // The last button in hierarchy order is greyed out and made non-interactable on every
            // frame while m_Limittili is 1. Nothing here turns it back on.
            Button btn = m_btns[m_btns.Length - 1].m_BuyButton;
            btn.image.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            btn.interactable = false;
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

    /// <summary>
    /// Unlike the other lifecycle overrides here, OnPause does not call the base method.
    /// </summary>
    public override void OnPause(BaseContext context)
    { 
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
    }
    #endregion
}
