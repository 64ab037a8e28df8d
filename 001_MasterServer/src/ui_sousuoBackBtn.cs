/*
 * Clicking this object's Button hides the search panel; the room list is not reopened here.
 */
using UnityEngine;
using UnityEngine.UI;

class ui_sousuoBackBtn : MonoBehaviour
{

    Button btn;
    void Start()
    {

        btn = GetComponent<Button>();
        btn.onClick.AddListener(OnClick);

    }

    void OnClick()
    {
        ui_searchRoom.ShowOrHide(false);

    }
}
