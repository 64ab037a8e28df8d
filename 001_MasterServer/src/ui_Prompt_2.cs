/*
 * Static show, hide, toggle and lookup helpers for the panel loaded from Prefabs/ui_weixin; the
 * panel script adds no behaviour of its own beyond BaseUI.
 */
using UnityEngine;

class ui_Prompt_2 : BaseUI
{
  public ReloadingRoomAnimate _ReloadingRoomAnimate;//加载房间动画管理器
    /// <summary>
    ///profile 
    /// </summary>
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui_weixin");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);
    /// <summary>
    /// Isshow records the last call made through this class's ShowOrHide, not the panel's real
    /// state. SwitchUIShow relies on it, so if the panel is hidden by another route, the next
    /// toggle still hides rather than shows.
    /// </summary>
    static bool Isshow = false;

    public static void ShowOrHide(bool flag)
    {
        if (flag)
        {
            Singleton<UIManager>.Instance.showUI(_ReloadingRoomUIContext);
            Isshow = true;
            return;
        }
        Singleton<UIManager>.Instance.HideUI(_ReloadingRoomUIContext);
        Isshow = false;
    }

    /// <summary>
    ///  切换显示跟隐藏
    /// </summary>
    public static void SwitchUIShow()
    {
        if (Isshow) { ShowOrHide(false); } else { ShowOrHide(true); }
    }

    /// <summary>
    /// 获取实例对象
    /// </summary>
    /// <returns></returns>
    public static ui_Prompt_2 getMe()
    {
        // Unlike ui_messageBox1.getMe, this does not check the context stack first, so it depends
        // on GetSingleUI returning the panel object.
        GameObject ui_Profile_Ex = Singleton<UIManager>.Instance.GetSingleUI( _ReloadingRoomUIType);
        ui_Prompt_2 mui_Profile_cs = ui_Profile_Ex.GetComponent<ui_Prompt_2>();
        return mui_Profile_cs;
    }

   
    // Use this for initialization
    public void Start()
    {
   
    }

    // Update is called once per frame
    public void Update()
    {

    }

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


    }

    public void OnDestroy()
    {


    }
    #endregion



}
