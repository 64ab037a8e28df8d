/*
 * Spark window with static ShowOrHide and getMe. ShowOrHide shows or hides its context through
 * UIManager, and getMe returns null unless that context is on the context stack. The lifecycle
 * overrides only call their base versions.
 */
using UnityEngine;
using UnityEngine.UI;

 
public class ui_spark : BaseUI
{
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_Spark");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);

    public ReloadingRoomAnimate _ReloadingRoomAnimate;
	public static void  ShowOrHide(bool flag)
	{
        
		if(flag)
		{				
            Singleton<UIManager>.Instance.showUI(_ReloadingRoomUIContext);
		}
		else 
		{
            Singleton<UIManager>.Instance.HideUI(_ReloadingRoomUIContext);
		}
	
	}
    public static ui_spark getMe()
    {
        if (!Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext))
        { 
            
            return null;
        }

        // Once the context is open, GetSingleUI supplies the object whose ui_spark component is
        // returned.
        GameObject go = UIManager.Instance.GetSingleUI(_ReloadingRoomUIType);

        ui_spark ui = go.GetComponent<ui_spark>();
        return ui;
    }

    public override void  OnEnter (BaseContext context)
    {
        base.OnEnter (context);
    }

    public override void OnExit (BaseContext context)
    {
        base.OnExit (context);
    }
    public override void OnPause (BaseContext context)
    {
        base.OnPause (context);
    }
    public override void OnResume (BaseContext context)
    {
        base.OnResume (context);
    }
   
}
