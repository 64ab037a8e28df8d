/*
 * Clicking this object's Button opens the create-room panel, then hides the room list panel.
 */
using UnityEngine;
using UnityEngine.UI;

class creatroomBtn : MonoBehaviour {

	Button btn;
	void Start () {
		
		btn = GetComponent <Button>();
		btn.onClick.AddListener(OnClick);

	}

	void OnClick()
	{
        ui_creatRoom.ShowOrHide(true);
        ui_roomlist.ShowOrHide(false);
	}
}
