/*
 * Creates message tips. It takes the object UIManager.GetTipObj returns for TipType.Message and
 * hands the text to the tipUI on that object, which wraps, moves and fades it.
 */
using UnityEngine;
using UnityEngine.UI;

internal class ui_tip : BaseUI {
   
    public ReloadingRoomAnimate _ReloadingRoomAnimate;
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_tip");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);

    private static bool Isshow = false;
   
    tipUI _tipUI;
    /// <summary>
    /// The object returned for TipType.Message must carry both ui_tip and tipUI.
    /// </summary>
    public static ui_tip create(string tipstr)
    {
        GameObject go = Singleton<UIManager>.Instance.GetTipObj(TipType.Message);
        ui_tip ui = go.GetComponent<ui_tip>();
        ui.setString(tipstr);
        return ui;
    }
   
   
    public void setString(string str)
    {
        // tipUI is looked up again on each call rather than cached in Awake.
        _tipUI = GetComponent<tipUI>();
        // InitContent wraps the text every limitcount characters.
        _tipUI.InitContent(str);
    }

    public void SetScore(string str)
    {
        _tipUI = GetComponent<tipUI>();
        // Score text is shown as given, with no wrapping.
        _tipUI.InitExp_Gold(str);
        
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
