/*
 * Base class for skin skills. Start finds the player and applies the passive once. ReleaseSkill
 * only sends a release request unless the player is dead or the skill closed. EnterActiveSkills,
 * which subclasses extend, schedules ExitActiveSkills after ActiveSkillsTime, blocks reactivation
 * and starts a cooldown coroutine that re-enables the skill once m_SkillCoolingtimecount falls
 * below zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerSkill_4v4 : MonoBehaviour {

    public float ActiveSkillsTime = 0;
    public float Coolingtime = 20;          //冷却时间

    [HideInInspector]
    public bool m_canEnterActiveSkills = true;

    [HideInInspector]
    public EPiFuType m_piFuType;

    [HideInInspector]
    public Player_4v4 m_player;

    [HideInInspector]
    public float m_SkillCoolingtimecount;            //技能冷却时间计数

    internal bool isclose;

    public virtual void Start()
    {
        m_player = transform.GetComponent<Player_4v4>();
        PassiveSkill();
    }

    public void ReleaseSkill()
    {
        if (m_player.isDead())
        {
            return;
        }

        if (isclose)
        {
            return;
        }

        M4v4ClientMsgReleaseSkill.getMe().SendReleaseSkill(m_player.m_playid);
    }

    public virtual void PassiveSkill()
    {
        
    }

    public virtual void EnterActiveSkills()
    {
        // The cooldown starts at activation, so active time counts toward it: with
        // ActiveSkillsTime 5 and Coolingtime 20, the skill exits at 5 s and can be used again
        // after about 20 s.
        Singleton<TimerMgr>.getMe().CreateTimer(ExitActiveSkills,ActiveSkillsTime, 1);  //激活技能后会在一定时间后退出技能
        m_canEnterActiveSkills = false;
        m_SkillCoolingtimecount = Coolingtime;
        StartCoroutine(CountTime());
    }

    public virtual void ExitActiveSkills()
    {

    }

 
    public virtual void CloseSkill()
    {
        isclose = true;
        // This stops every coroutine on this component, including cooldowns and coroutines started
        // by subclasses such as healing loops.
        StopAllCoroutines();
    }

    IEnumerator CountTime()
    {
        while (!m_canEnterActiveSkills)
        {
            m_SkillCoolingtimecount -= Time.deltaTime;
            yield return null;
            // The check runs after the yield, so the flag turns true on the frame after the count
            // goes negative.
            if (m_SkillCoolingtimecount>=0)
            {
                continue;
            }
            else
            {
                m_canEnterActiveSkills = true;
            }
        }
    }
}
