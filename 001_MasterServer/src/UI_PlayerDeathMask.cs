/*
 * Death overlay whose first child Button is hidden in Start and, when clicked, calls
 * LoginServerMgr.speedChanage.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_PlayerDeathMask : BaseUI
{
    public Button chequhuanBtn;

    float m_show_button = 0;
    // Use this for initialization
    void Start ()
    {
        chequhuanBtn = GetComponentInChildren<Button>();
        chequhuanBtn.onClick.AddListener(OnClick);
        chequhuanBtn.gameObject.SetActive(false);
    }


    void OnClick()
    {
        LoginServerMgr.getMe().speedChanage();
    }
}
