/*
 * On entering the active skill in DaLuanDou mode, collects every room player that exists, is alive
 * and is not the owner. That list goes to the movement's StartSwordaiAttack, and exiting ends the
 * sword attack.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwordPlayPifuSkill : PlayerSkill {
	void Awake(){
		m_piFuType = EPiFuType.剑仙;
	}
	public override void PassiveSkill ()
	{
	}
	
	public override void EnterActiveSkills ()
	{
		base.EnterActiveSkills ();
		RoyalSword();
	}
	
	public override void ExitActiveSkills ()
	{
		base.ExitActiveSkills ();
		m_player.m_Movement.EndSwordaiAttack();
	}
	
	void RoyalSword(){
		
		// In other modes nothing starts, yet ExitActiveSkills still calls EndSwordaiAttack when
		// the timer fires.
		if(Singleton<xj_GameManager>.getMe().GetMode() != GameMode.DaLuanDou)
			return ;
		
		List<player> allplayer = new List<player>();
		for (int i = 0; i < Singleton<pClientRoomMgr>.getMe().m_roomplayerMap.Count; i++)
        {
            player eplayer = Singleton<pClientRoomMgr>.getMe().m_roomplayerMap.getDataByIndex(i);
            
			if(! eplayer)
				continue;
			
			if(eplayer.isDead())
				continue;
			
			if(eplayer == m_player)
				continue;
			
			allplayer.Add(eplayer);
        }
		// The list can be empty when no other live player remains; it is passed on regardless.
		m_player.m_Movement.StartSwordaiAttack(allplayer);
	}
}
