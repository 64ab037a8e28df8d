/*
 * On click, opens the ui_Tutorial panel through its static ShowOrHide, using the Button on this
 * object.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

class TutorialBtn : MonoBehaviour
{
    private Button _tutorialBtn;
    void Start()
    {
        _tutorialBtn = GetComponent<Button>();
        _tutorialBtn.onClick.AddListener(OnClick);
    }
    void OnClick()
    {
        ui_Tutorial.ShowOrHide(true);
    }
}
