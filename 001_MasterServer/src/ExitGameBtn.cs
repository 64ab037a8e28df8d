/*
 * On click, opens ui_messageBox1 with a quit prompt and registers a callback that calls
 * xj_GameManager.ExitGame. The game exits only if the box invokes that callback.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

public class ExitGameBtn : MonoBehaviour
{
    private Button _ExitGameBtn;
    // Use this for initialization
    void Start()
    {
        _ExitGameBtn = GetComponent<Button>();
        _ExitGameBtn.onClick.AddListener(OnClick);
    }

    void OnClick()
    {
        ui_messageBox1.ShowOrHide(true);
        ui_messageBox1.getMe().setString("是否退出游戏？");

        ui_messageBox1.getMe().setCallBackFunc(() =>
        {
            Singleton<xj_GameManager>.getMe().ExitGame();
        });
    }
}
