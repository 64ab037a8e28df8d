/*
 * Button handler that opens the UI_bangding panel and closes the player info panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class bangding : MonoBehaviour
{
    public Button btn;
	void Start ()
	{
	    btn.onClick.AddListener(onclick);
	}

    void onclick()
    {
        UI_bangding.ShowOrHide(true);
        ui_PlayerInfo.ShowOrHide(false);
    }
}
