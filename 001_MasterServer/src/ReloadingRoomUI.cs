/*
 * Reloading room UI that ReloadingTrigger opens. Start finds the scene object named
 * ReloadingTrigger. OnDestroy sets that trigger's _CanOpen back to true so it can count again, and
 * OnExit destroys this UI one second later.
 */
using UnityEngine;
using UnityEngine.UI;

 
public class ReloadingRoomUI : BaseUI
{
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ReloadingRoom");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);

    public ReloadingRoomAnimate _ReloadingRoomAnimate;
    public GameObject _ReloadingTriggerObj;
   
	void Start () 
    {
        _ReloadingTriggerObj = GameObject.Find("ReloadingTrigger");
	}
	
	
	void Update () 
    {
        
	}

    public override void OnEnter(BaseContext context)
    {
        
    }
    public override void OnExit(BaseContext context)
    {
        Invoke("DestroySelf", 1f);
    }
    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
    }
    public override void OnResume(BaseContext context)
    {
      
    }

    public void OnDestroy()
    {
        // Depends on an object named ReloadingTrigger, carrying a ReloadingTrigger component,
        // having been found in Start.
        _ReloadingTriggerObj.GetComponent<ReloadingTrigger>()._CanOpen = true;
    }

}
