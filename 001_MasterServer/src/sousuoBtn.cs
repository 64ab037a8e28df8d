/*
 * Clicking this object's Button opens the search panel and hides the room list panel.
 */
using UnityEngine;
using UnityEngine.UI;

class sousuoBtn : MonoBehaviour {

	Button btn;
	void Start () {
		
		btn = GetComponent <Button>();
		btn.onClick.AddListener(OnClick);

	}

	void OnClick()
	{
        ui_searchRoom.ShowOrHide(true);
        ui_roomlist.ShowOrHide(false);
	}
}
