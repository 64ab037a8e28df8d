/*
 * Confirm button of ui_messageBox2: on click it calls the optional callback, then hides that box
 * whether or not a callback was set.
 */
using UnityEngine;
using UnityEngine.UI;

class promptBtn2 : MonoBehaviour {
  Button _btn;
  public OnPrompt2Btnback m_OnPrompt2Btnback_callback;
	// Use this for initialization
	void Start () {
    _btn = this.GetComponent<Button>();
    _btn.onClick.AddListener(OnClick);
	}
	
  void OnClick() {
    if (m_OnPrompt2Btnback_callback != null)
    {
      m_OnPrompt2Btnback_callback();
    }
    ui_messageBox2.ShowOrHide(false);
  }

}
