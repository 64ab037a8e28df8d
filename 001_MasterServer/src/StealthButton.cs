/*
 * Keeps three UI buttons placed over three scene transforms, and all three open the room list
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class StealthButton : MonoBehaviour
{
	public Button skin;
	public Button chiji;
	public Button daluandou;

	public Transform skintrans;
	public Transform chijitrans;
	public Transform daluandoutrans;

	void Start ()
	{
		skin.onClick.AddListener(showFadeUI);
		chiji.onClick.AddListener(showFadeUI);
		daluandou.onClick.AddListener(showFadeUI);
    }
	
	void Update ()
	{
		SetButtonsPosition();
	}
	
	private void SetButtonsPosition()
	{
		// Runs every frame, so the buttons follow their targets when the camera or the targets
		// move. Camera.main projects each world position to screen pixels, and the Vector2 cast
		// drops the depth.
		Vector2 pos1 = (Vector2)(Camera.main.WorldToScreenPoint(skintrans.position));
		Vector2 pos2 = (Vector2)(Camera.main.WorldToScreenPoint(chijitrans.position));
		Vector2 pos3 = (Vector2)(Camera.main.WorldToScreenPoint(daluandoutrans.position));
		
		((RectTransform)skin.transform).position = pos1;
		((RectTransform)chiji.transform).position = pos2;
		((RectTransform)daluandou.transform).position = pos3;
	}
	
	private void showFadeUI()
	{
		ui_roomlist.ShowOrHide(true);
    }
}
