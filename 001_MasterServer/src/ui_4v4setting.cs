/*
 * Panel for the 4v4 settings prefab. ShowOrHide opens or hides it through UIManager. getMe returns
 * its component only while its context is registered with ContextManager. The lifecycle overrides
 * only forward to BaseUI, so the panel adds no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_4v4setting : BaseUI
{
    /// <summary>
    /// This prefab path builds the context object that ShowOrHide and getMe both use as the panel's
    /// key.
    /// </summary>
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/4v4/ui_4v4Setting");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);

    public ReloadingRoomAnimate _ReloadingRoomAnimate;


    public static void ShowOrHide(bool flag)
    {
        if (flag == true)
        {
            Singleton<UIManager>.Instance.showUI(_ReloadingRoomUIContext);
        }
        else
        {
            Singleton<UIManager>.Instance.HideUI(_ReloadingRoomUIContext);
        }
    }
    public static ui_4v4setting getMe()
    {
        // A panel that has not been shown yields null rather than a component.
        if (!Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext))
        {
            return null;
        }
        GameObject obj = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        ui_4v4setting _instance = obj.GetComponent<ui_4v4setting>();
        return _instance;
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
