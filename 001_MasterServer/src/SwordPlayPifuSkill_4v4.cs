/*
 * Skin skill that, when activated, starts a sword AI attack against every living enemy player in
 * the room and ends that attack when the active skill exits. It has no passive effect.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 皮肤7--剑仙皮肤
/// RoyalSword--剑仙（剑仙：剑气纵横)
/// </summary>
public class SwordPlayPifuSkill_4v4 : PlayerSkill_4v4
{
    private void Awake()
    {
        m_piFuType = EPiFuType.剑仙;
    }

    //进入或离开南瓜城场景会调用
    public override void PassiveSkill()
    {
    }

    //主动使用该技能时调用
    public override void EnterActiveSkills()
    {
        base.EnterActiveSkills();
        RoyalSword();
    }

    //主动技能结束时调用 ，PlayerSkill时成功的时候调用
    public override void ExitActiveSkills()
    {
        base.ExitActiveSkills();
        m_player.m_Movement.EndSwordaiAttack();
    }

    #region 剑仙（剑仙：剑气纵横)
    /// <summary>
    /// 剑仙，除了自己是剑仙，还要产生一个剑仙ai
    /// </summary>
    void RoyalSword()
    {
        // Outside 4v4 mode no attack is started at all.
        if (Singleton<xj_GameManager>.getMe().GetMode() != GameMode.M4v4)
        {
            return;
        }
	
    	System.Collections.Generic.List<Player_4v4> targetList = new System.Collections.Generic.List<Player_4v4>();
        // 取得所有存活的敌方玩家
        for ( int i = 0; i < p4v4ClientRoomMgr.getMe().m_roomplayerMap.Count; ++i )
        {
            Player_4v4 player = p4v4ClientRoomMgr.getMe().m_roomplayerMap.getDataByIndex(i);
            // Unity's bool check skips null or destroyed players. Dead players, the caster and
            // teammates are skipped too, so the list may be empty.
            if ( !player )
            {
                continue;
            }
            if (player.isDead())
            {
                continue;
            }
            if (player == m_player)
            {
                continue;
            }
            if ( player.m_team == m_player.m_team )
            {
                continue;
            }
            targetList.Add(player);
        }

        m_player.m_Movement.StartSwordaiAttack(targetList);
    }
    #endregion
}
