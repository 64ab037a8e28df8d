/*
 * On click, opens the ui_Setting panel through its static ShowOrHide helper, using the Button
 * found on this object.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

class SettingBtn : MonoBehaviour
{
    private Button _settingBtn;
    // Use this for initialization 
    void Start()
    {
        _settingBtn = GetComponent<Button>();
        _settingBtn.onClick.AddListener(OnClick);
    }

    void OnClick()
    {
        ui_Setting.ShowOrHide(true);
    }
}
