/*
 * Animator driver for the avatar picker: it fires the enter and exit triggers, makes pause a no-op
 * and keeps the inherited resume trigger.
 */
using UnityEngine;

public class PlayerIconChangeAnimate : AnimateUI
{
	public PlayerIconChangeAnimate()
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
