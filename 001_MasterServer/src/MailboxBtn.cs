/*
 * On click, opens the ui_inputinventbox panel through its static ShowOrHide, found via
 * GetComponent.
 */
using UnityEngine;
using UnityEngine.UI;

public class MailboxBtn : MonoBehaviour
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
        ui_inputinventbox.ShowOrHide(true);
    }
}
