/*
 * Passively starts the health handler's delayed death with m_DelayDeathtime, 5 s by default. The
 * player is invincible while the active skill runs, and the effect object is shown only when not
 * running as the server.
 */
using UnityEngine;

public class YoungPioneersPifuSkill : PlayerSkill
{
    public Transform m_SkillTexiao;
    public float m_DelayDeathtime = 5f;
 
    void Awake()
    {
        m_piFuType = EPiFuType.少先队;
        m_SkillTexiao.gameObject.SetActive(false);
    }
    public override void PassiveSkill()
    {
        m_player.m_healthHandle.StartDelayDeath(m_DelayDeathtime);
    }
 
    public override void EnterActiveSkills()
    {
        base.EnterActiveSkills();
        m_player.m_healthHandle.EnterInvincible();
        if (CommonConstants.isServer)
            return;
        m_SkillTexiao.gameObject.SetActive(true);
   }
 
    public override void ExitActiveSkills()
    {
        base.ExitActiveSkills();
        // Invincibility ends before the server check, so both sides leave it when the timer fires.
        m_player.m_healthHandle.ExitInvincible();
        if (CommonConstants.isServer)
            return;
        m_SkillTexiao.gameObject.SetActive(false);
 
    }
 
	
}
