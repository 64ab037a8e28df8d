/*
 * The Button on the same GameObject opens UI_Exchange and closes the player info panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class duihuan : MonoBehaviour
{
  Button btn;
    void Start ()
	{
	  btn = this.GetComponent<Button>();
	  btn.onClick.AddListener(onClick);

	}

  void onClick()
  {
    UI_Exchange.ShowOrHide(true);
    ui_PlayerInfo.ShowOrHide(false);
  }
}
