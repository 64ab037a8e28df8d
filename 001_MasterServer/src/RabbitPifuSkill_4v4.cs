/*
 * Rabbit skin: the passive sets foot attack force to m_normalFootDamage, and the active skill
 * turns double jump on at entry and off at exit.
 */
using UnityEngine;

public class RabbitPifuSkill_4v4 : PlayerSkill_4v4 {

    void Awake()
    {
        m_piFuType = EPiFuType.兔子;
    }

    public int m_normalFootDamage;
    public override void PassiveSkill()
    {
        m_player.m_PlayerAttack.m_FootattackForce = m_normalFootDamage;
    }

    public override void EnterActiveSkills()
    {
        base.EnterActiveSkills();
        m_player.m_Movement.BeginDoubleJump();
    }

    public override void ExitActiveSkills()
    {
        base.ExitActiveSkills();
        m_player.m_Movement.EndDoubleJump();
    }
}
