/*
 * Shows a short banner message. setString shows the panel and puts at most eight characters into
 * _messageBox. On Start the panel slides horizontally to mid-screen in 0.5 seconds with DOTween,
 * waits one second in a coroutine, then slides off to the left in 0.3 seconds. Static ShowOrHide
 * records its calls in Isshow, and getMe shows the panel before every lookup.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

class ui_shengli : BaseUI
{
    public ReloadingRoomAnimate _ReloadingRoomAnimate;

    public Text _messageBox;

    RectTransform _rect;

    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_shengli");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);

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
            ShowOrHide(false);
        else
            ShowOrHide(true);
    }

    public void setString(string str)
    {
        ShowOrHide(true);
        getMe()._messageBox.text = str;
        SetNameLength();
    }

    void SetNameLength()
    {
        // Text of 8 characters or more is cut to the first 8: 'ABCDEFGHIJ' becomes 'ABCDEFGH', and
        // a text of exactly 8 stays the same.
        if (_messageBox.text.Length >= 8)
        {
            _messageBox.text = _messageBox.text.Substring(0, 8) + "";
        }
    }

    public void setPosition(Vector2 pos)
    {
        ShowOrHide(true);
        getMe()._rect = this.transform as RectTransform;
        getMe()._rect.position = pos;
    }

    public static ui_shengli getMe()
    {
        ShowOrHide(true);
        GameObject parent = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        ui_shengli ui = parent.GetComponent<ui_shengli>();
        return ui;
    }

    public void Start()
    {
        _rect = this.transform as RectTransform;
        // The division is done on integers before the result becomes a float. A width of 1081
        // gives 540 as the target x, and the later slide-out goes to -270.
        float endValue = Screen.width / 2;
        _rect.DOMoveX(endValue, 0.5f).OnComplete(wait);
    }

    void wait()
    {
        // Starting the coroutine from the tween's completion means the one-second wait begins only
        // once the slide-in has finished.
        StartCoroutine(Resume());
    }

    IEnumerator Resume()
    {
        yield return new WaitForSeconds(1);
        _rect.DOMoveX(-Screen.width / 4, 0.3f);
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
