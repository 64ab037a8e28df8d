/*
 * Passively sets the foot attack force to m_normalFootDamage, and enables double jumping on the
 * movement only while the active skill runs.
 */
using UnityEngine;

public class RabbitPifuSkill : PlayerSkill {
	public int m_normalFootDamage ;
	
	void Awake(){
		m_piFuType = EPiFuType.兔子;

    }
	public override void PassiveSkill ()
	{
		m_player.m_PlayerAttack.m_FootattackForce = m_normalFootDamage;
	}
	
	public override void EnterActiveSkills ()
	{
		base.EnterActiveSkills ();
        m_player.m_Movement.BeginDoubleJump();
	}
	
	public override void ExitActiveSkills ()
	{
		base.ExitActiveSkills ();
        m_player.m_Movement.EndDoubleJump();
	}
}
