/*
 * Drives the confirm button of a prompt. On click it calls whichever callbacks a message box has
 * assigned, passing the stored id, level, name, room id or secret fields, and then closes the
 * prompt. The setters in ui_messageBox1 and ui_inventMessageBox fill these fields through
 * GetComponentInChildren.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 提示按钮脚本 ， 此脚本控制按钮功能，只要挂载在提示按钮上
/// </summary>
class PromptBtn : MonoBehaviour {
  public GameObject go;
  public MessageBoxType type;

  Button btn;
  //点击按钮的回调函数
  public OnPromptBtnback m_OnPromptBtnback_callback;

  public OnFriendBtnback m_OnFriendBtnback_callback;
  public OnDeleteFriendCallBack m_OnDeleteFriendBtn_callback;
  public OnAddToBlackCallBack m_OnAddToBlackCallBack_callback;
  public OnRemoveBlackCallBack m_OnRemoveBlackCallBack_callback;
  public OnAddFriendCallBack m_OnAddFriendCallBack_callback;
  public OnInventFriendCallBack m_OnInventFriendCallBack_callback;
  public OnInventFriend4v4CallBack m_OnOnInventFriend4v4_callBack;
  [HideInInspector]
  public string _id;
  [HideInInspector]
  public string _level;
  [HideInInspector]
  public string _name;
  [HideInInspector]
  public string _roomid;
  [HideInInspector]
  public string _scret;

  // Use this for initialization
  void Start() {
    btn = this.GetComponent<Button>();
    btn.onClick.AddListener(OnClick);

  }

  void OnClick() {
    // Every non-null callback fires, in this fixed order, on the same click; nothing here clears
    // them afterwards, so a callback set for one prompt stays until it is overwritten.
    if (m_OnPromptBtnback_callback != null) {
      m_OnPromptBtnback_callback();
    }
    if (m_OnFriendBtnback_callback != null) {
      m_OnFriendBtnback_callback(_id, _level, _name);
    }
    if (m_OnDeleteFriendBtn_callback != null) {
      m_OnDeleteFriendBtn_callback(_id);
    }
    if (m_OnAddToBlackCallBack_callback != null) {
      m_OnAddToBlackCallBack_callback(_id, _level, _name);
    }
    if (m_OnRemoveBlackCallBack_callback != null) {
      m_OnRemoveBlackCallBack_callback(_id);
    }
    if (m_OnInventFriendCallBack_callback != null)
    {
      m_OnInventFriendCallBack_callback(_roomid,_scret);
    }
    if (m_OnAddFriendCallBack_callback != null)
    {
      m_OnAddFriendCallBack_callback(_id);
    }

    if (m_OnOnInventFriend4v4_callBack != null) {
      m_OnOnInventFriend4v4_callBack(_roomid,_scret);
    }

    // Scene type hides the shared ui_messageBox1 panel and Gameobject type destroys the object in
    // go; any other type leaves the prompt open.
    if (type == MessageBoxType.Scene) {
      ui_messageBox1.ShowOrHide(false);
    } else if (type == MessageBoxType.Gameobject) {
      GameObject.Destroy(go);
    }
  }
}
