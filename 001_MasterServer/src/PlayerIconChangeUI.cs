/*
 * Avatar picker screen whose context key is static, so every open and close uses the same
 * dictionary entry.
 */
using UnityEngine;

public class PlayerIconChangeUI : BaseUI
{
	public static UIType _PlayerIconChangeUIType = new UIType("Prefabs/PlayerIconChangeUI");
	public static BaseContext _PlayerIconChangeUIContext = new BaseContext(_PlayerIconChangeUIType);

	public PlayerIconChangeUI()
	{
		
	}

	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}

	/// <summary>
	/// Empty override: raycast blocking is not switched on at entry.
	/// </summary>
	public override void OnEnter(BaseContext context)
	{
    }

	public override void OnExit(BaseContext context)
	{
        //设置该对象为可销毁
        Invoke("DestroySelf",1);
        // Clearing the flag lets HomeUI's avatar button open the picker again.
        Singleton<HomeUI>.Instance._IsOpenPlayerIconUI = false;
    }

	public override void OnPause(BaseContext context)
	{
		base.OnPause(context);
	}

	public override void OnResume(BaseContext context)
	{
	}




}
