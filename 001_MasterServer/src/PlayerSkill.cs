/*
 * Base class for skin skills. Start finds the player and then calls PassiveSkill once.
 * ReleaseSkill ignores dead players and closed skills. Offline it enters the active skill at once,
 * and online it sends a release request instead. EnterActiveSkills schedules ExitActiveSkills
 * after ActiveSkillsTime, clears m_canEnterActiveSkills, and starts a coroutine that counts
 * Coolingtime down and sets the flag again. Every override here calls the base first.
 */
using UnityEngine;
using System.Collections;

public class PlayerSkill : MonoBehaviour
{
    [HideInInspector]
    public EPiFuType m_piFuType;
    public float ActiveSkillsTime;
    public float Coolingtime = 20f;
	[HideInInspector]
	public bool m_canEnterActiveSkills = true;
	[HideInInspector]
	public player m_player ;
    [HideInInspector]
    public float m_SkillCoolingtimecount;
	
	public virtual void Start(){
		
		m_player = transform.GetComponent<player>();
		PassiveSkill();
	}
	
    public void ReleaseSkill()
    {
		
		if(m_player.isDead())
			return;

        if (isclose)
            return;
        
		if(clientMsgLogin.getMe().m_islogin_pclient == false)
		{	
			EnterActiveSkills();	
			return;
		}
		pClientMsgReleaseSkill.getMe().SendReleaseSkill(m_player.m_playid); 
    }

    public virtual void PassiveSkill()
    {

    }
    public virtual void EnterActiveSkills()
    {
		
        Singleton<TimerMgr>.getMe().CreateTimer(new TimerHandler(ExitActiveSkills), ActiveSkillsTime, 1);
        m_canEnterActiveSkills = false;
        m_SkillCoolingtimecount = Coolingtime;
		StartCoroutine(CountTime());
    }
    public virtual void ExitActiveSkills(){}


    internal bool isclose;
    public virtual void CloseSkill()
    {
        isclose = true;
        // This also ends the cooldown counter, so m_canEnterActiveSkills stays false when a skill
        // is closed mid-cooldown. It also ends coroutines that subclasses started.
        StopAllCoroutines();
    }

    IEnumerator CountTime(){

		// Example: Coolingtime 20 at 60 fps runs about 1200 frames. The flag flips on the first
		// frame after the count drops below zero, and the loop exits at the next check.
		while(m_canEnterActiveSkills == false)
		{
			m_SkillCoolingtimecount -= Time.deltaTime;
            yield return null;
            if (m_SkillCoolingtimecount < 0)
            {
					m_canEnterActiveSkills = true;
			}
		}
	}
}
