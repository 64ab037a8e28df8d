/*
 * On click, opens the ui_Bug report panel through its static ShowOrHide.
 */
using UnityEngine;
using UnityEngine.UI;

public class BugBtn :MonoBehaviour
{
    Button btn;

    // Use this for initialization
    void Start()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(OnClick);
    }

    void OnClick()
    {
        ui_Bug.ShowOrHide(true);
    }
}
