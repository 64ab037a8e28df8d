/*
 * Animator driver that fires the enter and exit triggers, ignores pause and inherits the resume
 * trigger from AnimateUI.
 */
using UnityEngine;

public class ReloadingRoomAnimate : AnimateUI
{
	public ReloadingRoomAnimate()
	{
		
	}
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
	}
	
	public override void OnEnter(BaseContext context)
	{
		_animator.SetTrigger("OnEnter");
	}
	
	public override void OnExit(BaseContext context)
	{
        _animator.SetTrigger("OnExit");
    }

	public override void OnPause(BaseContext context)
	{
	}
}
