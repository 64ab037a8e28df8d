/*
 * Wraps a single text tip panel behind one static context. It tracks visibility in the static
 * Isshow flag so SwitchUIShow can toggle it. getMe calls ShowOrHide(true) before its lookup, so
 * getMe, setString and setPosition each make the panel visible.
 */
using UnityEngine;
using UnityEngine.UI;

internal class ui_TextTip : BaseUI {

    public ReloadingRoomAnimate _ReloadingRoomAnimate;
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_TextTip");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);

    public Text _messageBox;
    RectTransform _rect;
    /// <summary>
    /// Only ShowOrHide changes this flag, so hiding the context any other way leaves it out of
    /// step.
    /// </summary>
    private static bool Isshow = false;
   

    public static void ShowOrHide(bool flag)
    {
        if (flag == true)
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
    /// <summary>
    /// Flips visibility based on Isshow alone.
    /// </summary>
    public static void SwitchUIShow()
    {
        if (Isshow == true)
        {
            ShowOrHide(false);
        }
        else {
            ShowOrHide(true);
        }
    }
    public void setString(string str)
    {
        ShowOrHide(true);
        // Writes through getMe() rather than this, so the text goes to the instance UIManager
        // returns for the type.
        ui_TextTip.getMe()._messageBox.text = str;
    }
    public void setPosition(Vector2 pos)
    {
        ShowOrHide(true);
        // _rect is taken from this instance's transform but stored on the getMe() instance, whose
        // position is then set to pos.
        ui_TextTip.getMe()._rect = transform as RectTransform;
        ui_TextTip.getMe()._rect.position = pos;
    }
    public static ui_TextTip getMe()
    {
        // Showing before GetSingleUI means calling getMe to read the panel also displays it.
        ShowOrHide(true);
        GameObject go = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        ui_TextTip ui = go.GetComponent<ui_TextTip>();
        return ui;
    }
    public void Start()
    {
        _rect = transform as RectTransform;
        
    }

    

    public void Update()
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
