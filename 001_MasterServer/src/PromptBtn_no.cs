/*
 * Cancel button of a prompt: on click it calls the optional cancel callback, then hides
 * ui_messageBox1 whether or not a callback was set.
 */
using UnityEngine;
using UnityEngine.UI;

class PromptBtn_no : MonoBehaviour {
  Button _btn;
  public OnPromptBtnback_no m_OnPromptBtnback_no_callback;
	// Use this for initialization
	void Start () {
    _btn = this.GetComponent<Button>();
    _btn.onClick.AddListener(OnClick);
	}
	
  void OnClick() {
    if (m_OnPromptBtnback_no_callback !=null)
    {
      m_OnPromptBtnback_no_callback();
    }
    ui_messageBox1.ShowOrHide(false);
  }

}
