/*
 * Back button of the skin UI: it saves data, clears creatskinlist.flag2 so the trigger cannot
 * reopen the UI until a Hip leaves it, hides ui_Skin and refreshes the gold display.
 */
using UnityEngine;
using UnityEngine.UI;
class skinBackBtn : MonoBehaviour
{
    private Button Btn;
    // Use this for initialization
    void Start()
    {
        Btn = GetComponent<Button>();
        Btn.onClick.AddListener(OnClick);
    }

    private void OnClick()
    {
        DataMgr.getMe().SaveData();
        //退出保存
        creatskinlist.flag2 = false;
        ui_Skin.ShowOrHide(false);
        ui_MainScene.getMe().GetComponentInChildren<PlayerDataUI>().ShowGoldUI();

    }
}
