/*
 * Drives the quick-match button: a click shows a searching status, hides the room list and asks
 * LoginServerMgr to match. DontClick and CanClick, called by ui_roomlist around a refresh, switch
 * the button off or on and set its image and label alpha to 0.3 or 1 while keeping their colours.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuickMacthBtn : MonoBehaviour {

	Button btn;
	Text text;
	void Awake () {
		
		btn = GetComponent <Button>();
        text = GetComponentInChildren<Text>();
		btn.onClick.AddListener(OnClick);

	}

	void OnClick()
	{
        ui_netConnecting.setString("搜索可用房间中...", null);
        ui_roomlist.ShowOrHide(false);
        LoginServerMgr.getMe().pipei();
	}

    public void DontClick()
    {
        btn.enabled = false;
        btn.image.color = new Color(btn.image.color.r, btn.image.color.g, btn.image.color.b, 0.3f);
        text.color = new Color(text.color.r, text.color.g, text.color.b, 0.3f);
    }

    public void CanClick()
    {
        btn.enabled = true;
        btn.image.color = new Color(btn.image.color.r, btn.image.color.g, btn.image.color.b, 1f);
        text.color = new Color(text.color.r, text.color.g, text.color.b, 1f);
    }


}
