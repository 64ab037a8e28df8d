/*
 * On click, opens the ui_InvitePrize panel through its static ShowOrHide, using the Button on this
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class inventPriceBtn : MonoBehaviour
{
    Button btn;

    // Use this for initialization
    void Start()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(onclick);
    }

    void onclick()
    {
        ui_InvitePrize.ShowOrHide(true);
    }
}
