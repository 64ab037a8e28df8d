/*
 * Boxer skin: PassiveSkill sets hand and foot attack forces to m_normalDamage. EnterActiveSkills
 * raises both to m_SkillDamage, and ExitActiveSkills restores them. The two hand effect objects
 * start hidden and are toggled only on clients.
 */
using UnityEngine;

public class BoxerPifuSkill_4v4 : PlayerSkill_4v4 {

    public Transform leftHandSkillTexiao;
    public Transform rightHandSkillTexiao;

    public int m_normalDamage = 12;
    public int m_SkillDamage = 30;

    void Awake()
    {
        m_piFuType = EPiFuType.拳击手;
        leftHandSkillTexiao.gameObject.SetActive(false);
        rightHandSkillTexiao.gameObject.SetActive(false);
    }

    public override void PassiveSkill()
    {       
        m_player.m_PlayerAttack.m_HandattackForce = m_normalDamage;
        m_player.m_PlayerAttack.m_FootattackForce = m_normalDamage;
    }

    public override void EnterActiveSkills()
    {
        base.EnterActiveSkills();
        m_player.m_PlayerAttack.m_HandattackForce = m_SkillDamage;
        m_player.m_PlayerAttack.m_FootattackForce = m_SkillDamage;

        // The damage values change on server and client alike; only the visual effects are skipped
        // on the server.
        if (CommonConstants.isServer) return;
        leftHandSkillTexiao.gameObject.SetActive(true);
        rightHandSkillTexiao.gameObject.SetActive(true);
    }

    public override void ExitActiveSkills()
    {
        base.ExitActiveSkills();
        m_player.m_PlayerAttack.m_HandattackForce = m_normalDamage;
        m_player.m_PlayerAttack.m_FootattackForce = m_normalDamage;

        if (CommonConstants.isServer) return;
        leftHandSkillTexiao.gameObject.SetActive(false);
        rightHandSkillTexiao.gameObject.SetActive(false);
    }


}
