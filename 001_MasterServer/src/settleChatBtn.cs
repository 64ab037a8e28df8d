/*
 * Adds a click handler to this object's Button; the handler does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

class settleChatBtn : MonoBehaviour {

	Button btn;
	void Start () {
		
		btn = GetComponent <Button>();
		btn.onClick.AddListener(OnClick);

	}

	void OnClick()
	{
        
	}
}
