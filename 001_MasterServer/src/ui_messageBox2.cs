/*
 * Second shared prompt panel, loaded from Prefabs/ui/ui_Prompt2, with a text, a position setter
 * and one confirm callback on its promptBtn2 child. Every access through getMe, setString or
 * setPosition first calls ShowOrHide(true), so looking the panel up also shows it; promptBtn2
 * hides it again on click.
 */
using UnityEngine;
using UnityEngine.UI;

class ui_messageBox2 : BaseUI
{
  public ReloadingRoomAnimate _ReloadingRoomAnimate;//加载房间动画管理器
  /// <summary>
  ///profile 
  /// </summary>
  public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_Prompt2");
  public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);
  static bool Isshow = false;
  public Text _messageBox;
  RectTransform _rect;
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

  public void setString(string str)
  {
    ShowOrHide(true);
    // Writes through getMe() rather than this, so the text lands on the panel instance UIManager
    // holds.
    getMe()._messageBox.text = str;
  }

  public void setPosition(Vector2 pos)
  {
    ShowOrHide(true);
    // RectTransform.position is in world space, so pos is a world position, not an anchored
    // offset.
    getMe()._rect = this.transform as RectTransform;
    getMe()._rect.position = pos;
  }
  public void setCallBackFunc_ok(OnPrompt2Btnback _OnPromptBtnback_callback)
  {

    promptBtn2 _btn = GetComponentInChildren<promptBtn2>();
    _btn.m_OnPrompt2Btnback_callback = _OnPromptBtnback_callback;
  }



  /// <summary>
  /// 获取实例对象
  /// </summary>
  /// <returns></returns>
  public static ui_messageBox2 getMe()
  {
    // Because the panel is shown before GetSingleUI runs, callers such as the checks in UI_Name
    // open this box just by testing getMe().
    ShowOrHide(true);

    GameObject ui_Profile_Ex = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
    ui_messageBox2 mui_Profile_cs = ui_Profile_Ex.GetComponent<ui_messageBox2>();
    return mui_Profile_cs;
  }

  // Use this for initialization
  public void Start()
  {
    _rect = this.transform as RectTransform;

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
    base.OnResume(context);
  }

  public void OnDestroy()
  {


  }
  #endregion



}
