/*
 * Luffy skin: the passive hands passiveSkillPercentage to HealthHandle_4v4.SetLuffyPifu, and
 * isOpenLuffySkill on the behaviour control is set for the active duration.
 */
using UnityEngine;

public class LuffyPifuSkill_4v4 : PlayerSkill_4v4
{
    public int passiveSkillPercentage = 90;
    
    void Awake()
    {
        m_piFuType = EPiFuType.路飞;
    }

    public override void PassiveSkill()
    {
        base.PassiveSkill();
        this.transform.GetComponent<HealthHandle_4v4>().SetLuffyPifu(passiveSkillPercentage);
    }

    public override void EnterActiveSkills()
    {
        base.EnterActiveSkills();
        m_player.m_BehaviorControl.isOpenLuffySkill = true;
    }

    public override void ExitActiveSkills()
    {
        base.ExitActiveSkills();
        m_player.m_BehaviorControl.isOpenLuffySkill = false;
    }
}
