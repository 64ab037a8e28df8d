/*
 * Shared prompt panel loaded from Prefabs/ui/ui_Prompt. Static helpers show, hide, toggle and find
 * it through UIManager, and instance setters put the message in _messageBox and pass callbacks and
 * their id, level and name arguments to the child PromptBtn or PromptBtn_no. PromptBtn_no always
 * hides the panel after its callback, and PromptBtn does so when its type is Scene. A caller
 * therefore shows the panel, gets it with getMe, then calls the setters.
 */
using UnityEngine;
using UnityEngine.UI;

class ui_messageBox1 : BaseUI
{
  public ReloadingRoomAnimate _ReloadingRoomAnimate;//加载房间动画管理器
  /// <summary>
  ///profile 
  /// </summary>
  public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_Prompt");
  public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);
  /// <summary>
  /// Isshow mirrors only calls through ShowOrHide here; SwitchUIShow uses it to choose between
  /// showing and hiding.
  /// </summary>
  static bool Isshow = false;
  public Text _messageBox;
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

  public void setString(string str)
  {
    _messageBox.text = str;
  }

  public void setCallBackFunc(OnPromptBtnback _OnPromptBtnback_callback)
  {

    // Each setter targets the first PromptBtn in this panel's hierarchy. The fields keep earlier
    // values, and setting one callback does not clear the others, which all fire on the next
    // click.
    PromptBtn _btn = GetComponentInChildren<PromptBtn>();
    _btn.m_OnPromptBtnback_callback = _OnPromptBtnback_callback;
    

  }

  public void setFriendCallBack(OnFriendBtnback _OnFriendBtnback_callback, string id, string level, string name)
  {

    PromptBtn _btn = GetComponentInChildren<PromptBtn>();
    _btn.m_OnFriendBtnback_callback = _OnFriendBtnback_callback;
    _btn._id = id;
    _btn._level = level;
    _btn._name = name;
  }

  public void setDeleteFriendCallBack(OnDeleteFriendCallBack _OnDeleteFriendCallBack, string id) {

    PromptBtn _btn = GetComponentInChildren<PromptBtn>();
    _btn.m_OnDeleteFriendBtn_callback = _OnDeleteFriendCallBack;
    _btn._id = id;


  }

  public void setAddToBlackCallBack(OnAddToBlackCallBack _m_OnAddToBlackCallBack_callback,string id,string level,string name) {

    PromptBtn _btn = GetComponentInChildren<PromptBtn>();
    _btn.m_OnAddToBlackCallBack_callback = _m_OnAddToBlackCallBack_callback;
    _btn._id = id;
    _btn._level = level;
    _btn._name = name;

  }
  public void setCallBackFunc_Cancel(OnPromptBtnback_no _OnPromptBtnback_callback) {

    // The cancel callback goes to PromptBtn_no; the setters here do not show the panel, unlike
    // ui_messageBox2.setString.
    PromptBtn_no _btn = GetComponentInChildren<PromptBtn_no>();
    _btn.m_OnPromptBtnback_no_callback = _OnPromptBtnback_callback;
  }

  public void setRomoveBlackCallBack(OnRemoveBlackCallBack _OnRemoveBlackCallBack, string id) {
    PromptBtn _btn = GetComponentInChildren<PromptBtn>();
    _btn.m_OnRemoveBlackCallBack_callback = _OnRemoveBlackCallBack;
    _btn._id = id;

  }

  public void setAddFriendcallBack(OnAddFriendCallBack _m_OnAddFriendCallBack_callback, string id)
  {

    PromptBtn _btn = GetComponentInChildren<PromptBtn>();
    _btn.m_OnAddFriendCallBack_callback = _m_OnAddFriendCallBack_callback;
    _btn._id = id;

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
  public static ui_messageBox1 getMe()
  {
    // Returns null when the context is not on ContextManager's stack, so callers can null-check
    // before calling the setters; call ShowOrHide(true) first.
    if (!Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey( _ReloadingRoomUIContext ))
    {
      return null;
    }


    GameObject ui_Profile_Ex = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
    ui_messageBox1 mui_Profile_cs = ui_Profile_Ex.GetComponent<ui_messageBox1>();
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
    base.OnResume(context);
  }

  public void OnDestroy()
  {


  }
  #endregion



}
