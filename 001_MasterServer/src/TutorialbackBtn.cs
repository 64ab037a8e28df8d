/*
 * Closes the tutorial UI when the Button on this object is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

internal class TutorialbackBtn : MonoBehaviour {


    private Button _settingBtn;

    void Start()
    {
        _settingBtn = GetComponent<Button>();
        _settingBtn.onClick.AddListener(OnClick);
    }
    private void OnClick()
    {
        ui_Tutorial.ShowOrHide(false);
    }
}
