/*
 * Fills an invite-style prompt. setString shows a name as given and a message localized through
 * LanguageManager for the current language. The other setters hand a callback plus its arguments
 * to the PromptBtn or PromptBtn_no found among this object's children, which store them and use
 * them on click. Unlike the message box panels, it is a plain MonoBehaviour with no show or hide
 * helpers.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_inventMessageBox : MonoBehaviour {

  public Text _messageBox;
  public Text _name;

  //设置 信息框字符
  public void setString(string name, string str)
  {
    _name.text = name;
    // str is a lookup key for LanguageManager with CommonConstants.LanguageType(); the localized
    // result, not the key, is displayed.
    str = LanguageManager.getMe().GetLanguage(str, CommonConstants.LanguageType());
    _messageBox.text = str;
  }



  //设置回调函数
  public void setInventFriendCallBack(OnInventFriendCallBack _OnInventFriendCallBack, string roomid, string scret)
  {

    // GetComponentInChildren returns the first PromptBtn in this object or its children, so with
    // several confirm buttons only that one receives the callback, room id and secret.
    PromptBtn _btn = GetComponentInChildren<PromptBtn>();
    _btn.m_OnInventFriendCallBack_callback = _OnInventFriendCallBack;
    _btn._roomid = roomid;
    _btn._scret = scret;


  }

  public void setInventFriend_4v4_callback(OnInventFriend4v4CallBack _OnInventFriend4v4CallBack, string roomid, string scret)
  {
    PromptBtn _btn = GetComponentInChildren<PromptBtn>();
    _btn.m_OnOnInventFriend4v4_callBack = _OnInventFriend4v4CallBack;
    _btn._roomid = roomid;
    _btn._scret = scret;
  }

  /// <summary>
  /// Cancel callbacks go to PromptBtn_no, whose click also hides ui_messageBox1.
  /// </summary>
  public void setCallBackFunc_Cancel(OnPromptBtnback_no _OnPromptBtnback_callback) {

    PromptBtn_no _btn = GetComponentInChildren<PromptBtn_no>();
    _btn.m_OnPromptBtnback_no_callback = _OnPromptBtnback_callback;
  }

  public void setCallBackFunc(OnPromptBtnback _OnPromptBtnback_callback)
  {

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

  public void setDeleteFriendCallBack(OnDeleteFriendCallBack _OnDeleteFriendCallBack, string id)
  {

    PromptBtn _btn = GetComponentInChildren<PromptBtn>();
    _btn.m_OnDeleteFriendBtn_callback = _OnDeleteFriendCallBack;
    _btn._id = id;


  }

  public void setAddToBlackCallBack(OnAddToBlackCallBack _m_OnAddToBlackCallBack_callback, string id, string level, string name)
  {

    PromptBtn _btn = GetComponentInChildren<PromptBtn>();
    _btn.m_OnAddToBlackCallBack_callback = _m_OnAddToBlackCallBack_callback;
    _btn._id = id;
    _btn._level = level;
    _btn._name = name;

  }

  public void setRomoveBlackCallBack(OnRemoveBlackCallBack _OnRemoveBlackCallBack, string id)
  {
    PromptBtn _btn = GetComponentInChildren<PromptBtn>();
    _btn.m_OnRemoveBlackCallBack_callback = _OnRemoveBlackCallBack;
    _btn._id = id;

  }
}
