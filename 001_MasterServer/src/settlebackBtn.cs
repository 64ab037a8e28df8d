/*
 * Clicking this object's Button asks for the room list panel, subject to ui_roomlist's blocking
 * checks.
 */
using UnityEngine;
using UnityEngine.UI;

class settlebackBtn : MonoBehaviour {

	Button btn;
	void Start () {
		
		btn = GetComponent <Button>();
		btn.onClick.AddListener(OnClick);

	}

	void OnClick()
	{
        ui_roomlist.ShowOrHide(true);
	}
}
