/*
 * A skin skill with passive health regeneration and flight during the active skill. The passive
 * part starts a coroutine that adds m_RevertHp every m_Reverttime seconds while HP is below
 * maximum. With the defaults that is 1 HP every 0.1 s, about 10 HP per second. The active part
 * sets m_isfly, which Update reads each frame through Fly.
 */
using UnityEngine;
using System.Collections;
public class AngelPifuSkill : PlayerSkill
{
	private bool m_isfly;
	public float m_Reverttime = 0.1f;
	public int m_RevertHp = 1;
	void Awake ()
	{
		m_piFuType =  EPiFuType.天使;
	}
	
	void Update ()
	{
		Fly();
	}
	
	void Fly()
	{
		if(m_isfly==false)
			return;
		
		// Gravity factor is set before the control check, so it stays at 1 while flying even when
		// the player cannot act.
		m_player.m_StayStanding.m_gravityFactor =1f;
		
		if(m_player.canControl()==false)
			return;
		
		if(m_player.m_mobileControl.mslidingSceenController)
		{
			if(m_player.m_mobileControl.mslidingSceenController.m_fly)
				m_player.m_Movement.Fly();
		}
			
		else if(m_player.m_mobileControl.mkeyController&&m_player.m_mobileControl.mkeyController.m_fly)
		{	
			m_player.m_Movement.Fly();
		}
	}
	
	public override void PassiveSkill ()
	{
		StartCoroutine(RevertHp());
	}
	
	public override void EnterActiveSkills ()
	{
		base.EnterActiveSkills ();
		m_isfly = true;
	}
	
	public override void ExitActiveSkills ()
	{
		base.ExitActiveSkills ();
		m_isfly = false;
	}
	
	IEnumerator RevertHp()
	{
		// The loop has no exit of its own; it ends only when the base CloseSkill calls
		// StopAllCoroutines.
		while(true)
		{
			if(m_player.getHP() < m_player.m_Max_Health)
				m_player.m_healthHandle.AddHp(m_RevertHp);
			
			yield return new WaitForSeconds(m_Reverttime);
		}
	}
}
