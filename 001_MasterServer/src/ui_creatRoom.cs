/*
 * Create-room window with static show and hide. Showing it also hides the room list. getMe looks
 * the instance up through UIManager without checking the context stack, unlike the other windows
 * here.
 */
using UnityEngine;
 
public class ui_creatRoom : BaseUI
{
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_chuangjian");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);

    public ReloadingRoomAnimate _ReloadingRoomAnimate;
   
	public static void  ShowOrHide(bool flag)
	{
        
		if(flag)
		{			
            Singleton<UIManager>.Instance.showUI(_ReloadingRoomUIContext);
            // The room list is hidden after this window is shown; hiding this window does not
            // bring it back.
            ui_roomlist.ShowOrHide(false);
		}
		else 
		{
            Singleton<UIManager>.Instance.HideUI(_ReloadingRoomUIContext);
		}
	}
    public static ui_creatRoom getMe()
    {
       
        GameObject go = UIManager.Instance.GetSingleUI(_ReloadingRoomUIType);
        ui_creatRoom ui = go.GetComponent<ui_creatRoom>();
        return ui;
    }

    public void Start ()
    {
        
	}

    public void Update ()
    {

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

    public void OnDestroy()
    {
    }
}
