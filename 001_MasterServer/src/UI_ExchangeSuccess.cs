/*
 * The window shown after a successful exchange. It displays an image and a count text, and its OK
 * button steps through the results queued in ExchangeHandleMgr. RigisterCallback queues an entry
 * whose callback is this window's UpdateUI. ExchangeHandleMgr.Next then shows the window and fills
 * it. Pressing OK shows the next queued entry while any remain and hides the window once the queue
 * is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UI_ExchangeSuccess : BaseUI
{
    public ReloadingRoomAnimate _ReloadingRoomAnimate;
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_ExchangeSuccess");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);

    public Button ok;

    public Image img;
    public Text _text;

    public static void ShowOrHide(bool flag)
    {
        if (flag)
            Singleton<UIManager>.Instance.showUI(_ReloadingRoomUIContext);
        else
            Singleton<UIManager>.Instance.HideUI(_ReloadingRoomUIContext);

    }

    public static UI_ExchangeSuccess getMe()
    {

        // Returns null unless this window's context is in the context manager's stack.
        if (Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext) == false)
            return null;

        GameObject obj = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);

        UI_ExchangeSuccess script = obj.GetComponent<UI_ExchangeSuccess>();

        return script;
    }
    void Awake()
    {
    }
    void Start()
    {        
        ok.onClick.AddListener(OnOkClick);
        
    }
    void OnOkClick()
    {
        if (ExchangeHandleMgr.getMe().EventCount >=1)
        {
            ExchangeHandleMgr.getMe().Next();
        }
        else
        {
            ShowOrHide(false);
        }
    }
    IEnumerator Next()
    {
        // Waits two seconds, then shows the next queued entry.
        yield return new WaitForSeconds(2);
        ExchangeHandleMgr.getMe().Next();
    }


    public void UpdateUI(string _imgpath, string _count)
    {
        img.sprite = Resources.Load<Sprite>(_imgpath);
        _text.text = _count;
    }
    public void RigisterCallback(string str_1, string str_2)
    {
        ExchangeHandleMgr.getMe().Create(str_1, str_2, UpdateUI);
    }
}
