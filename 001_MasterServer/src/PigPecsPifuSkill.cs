/*
 * Opens the Wind object when the active skill starts and closes it on exit; the effect transform
 * is only hidden on Awake.
 */
using UnityEngine;

public class PigPecsPifuSkill : PlayerSkill
{
    public Transform m_SkillEffecttrans;
	public Wind wind;
    void Awake()
    {
        m_piFuType = EPiFuType.小猪佩奇; 
        m_SkillEffecttrans.gameObject.SetActive(false); 
    }

    public override void EnterActiveSkills()
    {
        base.EnterActiveSkills();
		wind.Open();
		
    }

    public override void ExitActiveSkills()
    {
        base.ExitActiveSkills();
		wind.Close();
    }
}
