/*
 * Young-pioneer skin skill. The passive delays the player's death by m_DelayDeathtime seconds, and
 * the active skill makes the player invincible until exit, showing a glow effect only on clients.
 */
using UnityEngine;

/// <summary>
/// 皮肤10--少先队皮肤
/// EnterInvincible--无敌（5秒）
/// </summary>
public class YoungPioneersPifuSkill_4v4 : PlayerSkill_4v4
{
    public Transform m_SkillTexiao; //皮肤光效

    public float m_DelayDeathtime = 5f; //延迟死亡时间

    private void Awake()
    {
        m_piFuType = EPiFuType.少先队;

        if (CommonConstants.isServer)
        {
            return;
        }
        // The effect starts hidden on clients and is shown only while the active skill runs.
        m_SkillTexiao.gameObject.SetActive(false);
    }

    //被动技能，该技能一直有
    //传入的是StartDelayDeath的条件为：不无敌，未死亡，未延时死亡
    /// <summary>
    /// 延迟m_DelayDeathtime秒后死亡
    /// </summary>
    public override void PassiveSkill()
    {
        m_player.m_healthHandle.StartDelayDeath(m_DelayDeathtime);
    }
	
    /// <summary>
    /// 绝对无敌(5秒)
    /// </summary>
	public override void EnterActiveSkills ()
    {
        base.EnterActiveSkills();
        // Invincibility is set on both server and client; only the effect below is client-only.
        m_player.m_healthHandle.EnterInvincible();

        if (CommonConstants.isServer)
        {
            return;
        }
        m_SkillTexiao.gameObject.SetActive(true);
    }

    /// <summary>
    /// 无敌结束
    /// </summary>
    public override void ExitActiveSkills()
    {
        base.ExitActiveSkills();
        m_player.m_healthHandle.ExitInvincible();

        if (CommonConstants.isServer)
        {
            return;
        }
        m_SkillTexiao.gameObject.SetActive(false);
    }
}
