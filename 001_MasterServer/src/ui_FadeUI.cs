/*
 * Short-lived message panel that closes itself. ShowOrHide(true) does nothing if its context is
 * already on the stack, so repeated calls do not open a second copy. Update counts the timer down
 * by frame time and hides the panel once it reaches zero. SetString sets the displayed text.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ui_FadeUI : BaseUI {
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_FadeUI");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);
    public ReloadingRoomAnimate _ReloadingRoomAnimate;
    public Text _text;

    //关闭界面

    public static void ShowOrHide(bool flag)
    {
        if (flag)
        {
            if (Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext))
            {
                return;
            }
            Singleton<UIManager>.Instance.showUI(_ReloadingRoomUIContext);
        }
        else
        {
            Singleton<UIManager>.Instance.HideUI(_ReloadingRoomUIContext);
        }
    }

    public static ui_FadeUI getMe()
    {
        if (!Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext))
        {
            return null;
        }

        GameObject parentUI = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);

        ui_FadeUI ui = parentUI.GetComponent<ui_FadeUI>();


        return ui;
    }

    /// <summary>
    /// Seconds left before auto-hide. At 60 frames per second, 2 seconds is about 120 frames.
    /// </summary>
    private float timer = 2;
    void Update()
    {
        timer -= Time.deltaTime;
        if(timer <= 0)
        {
            ShowOrHide(false);
        }
    }

    public void SetString(string str)
    {
        this._text.text = str;
    }
}
