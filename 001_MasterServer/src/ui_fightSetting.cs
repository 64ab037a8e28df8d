/*
 * Holds the battle settings overlay. fightSettingMgr wires its sound, exit and back buttons, and
 * ui_fightSetting shows or hides the overlay through UIManager while a static flag records the
 * last request so SwitchUIShow can toggle it. The sound button closes this overlay before opening
 * the general settings. Exit sends the exit-room message and shuts the room manager down half a
 * second later. FightSettingBackBtn registers a click handler with an empty body.
 */
using UnityEngine;
using UnityEngine.UI;

using Newtonsoft.Json;

public class FightSettingBackBtn : MonoBehaviour
{
    Button btn;

    void Start()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(OnClick);
    }

    void OnClick()
    {
    }
}

//***打怪进入房间的设置界面
class fightSettingMgr : MonoBehaviour
{
    Button soundsettingBtn;
    Button exitBtn;
    Button backBtn;

    void Start()
    {
        // Buttons are found by child name, so renaming them in the prefab breaks Start.
        soundsettingBtn = transform.Find("soundsettingBtn").GetComponent<Button>();
        exitBtn = transform.Find("exitBtn").GetComponent<Button>();
        backBtn = transform.Find("backBtn").GetComponent<Button>();

        soundsettingBtn.onClick.AddListener(onsoundsettingBtnClick);
        exitBtn.onClick.AddListener(onexitBtnClick);
        backBtn.onClick.AddListener(onbackBtnClick);
    }

    void onsoundsettingBtnClick()
    {
        //声音设置
        ui_fightSetting.ShowOrHide(false);
        ui_Setting.ShowOrHide(true);
    }

    void onexitBtnClick()
    {
        //发包、退回大厅
        logMgr.log("返回大厅");
        // Shutdown waits 0.5 seconds after the exit message; the coroutine runs on this component,
        // so it stops if the object is destroyed or deactivated first.
        pClientMsgPlayerExitPServer.getMe().SendExitRoomToServer();
        StartCoroutine(eixtroom());
    }

    void onbackBtnClick()
    {
        ui_fightSetting.ShowOrHide(false);
    }

    System.Collections.IEnumerator eixtroom()
    {
        yield return new WaitForSeconds(0.5f);
        Singleton<pClientRoomMgr>.getMe().shutdown(false);
    }


}

class ui_fightSetting : BaseUI
{
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_fightSetting");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);
    public ReloadingRoomAnimate _ReloadingRoomAnimate;

    /// <summary>
    /// Tracks only calls made through ShowOrHide; showing or hiding the UI elsewhere does not
    /// update it.
    /// </summary>
    static bool Isshow = false;

    public static void ShowOrHide(bool flag)
    {
        if (flag)
        {
            Singleton<UIManager>.Instance.showUI(_ReloadingRoomUIContext);
            Isshow = true;
        }
        else
        {
            Singleton<UIManager>.Instance.HideUI(_ReloadingRoomUIContext);
            Isshow = false;
        }
    }

    public static void SwitchUIShow()
    {
        if (Isshow)
        {
            ShowOrHide(false);
        }
        else
        {
            ShowOrHide(true);
        }
    }

    /// <summary>
    /// There is no context check here: it returns the component on whatever object UIManager holds
    /// for the type.
    /// </summary>
    public static ui_fightSetting getMe()
    {
        GameObject obj = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        ui_fightSetting comp = obj.GetComponent<ui_fightSetting>();
        return comp;
    }

    public void Start()
    {
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
    }

    public void OnDestroy()
    {
    }
}
