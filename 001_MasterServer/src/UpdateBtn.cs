/*
 * Clicking this object's Button resets the room list's slot index and requests a fresh list.
 */
using UnityEngine;
using UnityEngine.UI;

class UpdateBtn : MonoBehaviour {

	Button btn;
	void Start () {
		
		btn = GetComponent <Button>();
		btn.onClick.AddListener(OnClick);

	}

	void OnClick()
	{
        ui_roomlist.getMe().index = 0;
        LoginServerMgr.getMe().returnRoomList();
	}
}
