/*
 * A skin skill that passively adds m_addHp to maximum health. While active it sets the health
 * handler's m_attmultiple to m_ReduceDamagemultiple, 0.8 by default, and resets it to 1 on exit.
 * The effect object is shown only when not running as the server.
 */
using UnityEngine;

public class DefaultPifuSkill : PlayerSkill
{
    public Transform m_SkillEffecttrans;
    public int m_addHp = 20;
    public float m_ReduceDamagemultiple = 0.8f;
 
    void Awake()
    {
        m_piFuType = EPiFuType.默认皮肤;
        m_SkillEffecttrans.gameObject.SetActive(false);
    }
    public override void PassiveSkill()
    {
        // The bonus is added each time this runs; the base Start calls it once.
        m_player.m_Max_Health += m_addHp;
    }
 
    public override void EnterActiveSkills()
    {
        base.EnterActiveSkills();
        m_player.m_healthHandle.m_attmultiple = m_ReduceDamagemultiple;
        if (CommonConstants.isServer)
            return;
        m_SkillEffecttrans.gameObject.SetActive(true);
	}

	public override void ExitActiveSkills ()
	{
		base.ExitActiveSkills ();
        m_player.m_healthHandle.m_attmultiple = 1f;
        if (CommonConstants.isServer)
            return;
        m_SkillEffecttrans.gameObject.SetActive(false);
 
    }
 
	
}
