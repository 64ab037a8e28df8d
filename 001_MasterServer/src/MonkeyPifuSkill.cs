/*
 * A skin skill that passively hands passiveSkillProbabiliy to the health handler. On entering the
 * active skill, it drops the held weapon and creates a GoldHoop at the hip.
 */
using UnityEngine;

public class MonkeyPifuSkill : PlayerSkill
{
    public float passiveSkillProbabiliy = 10f;
    WeaponBase weaponBase;
	void Awake ()
	{
		m_piFuType =  EPiFuType.孙悟空;
	}

    public override void PassiveSkill()
    {
        base.PassiveSkill();
        m_player.m_healthHandle.SetMonkeyPifu(passiveSkillProbabiliy);
    }
     
    public override void EnterActiveSkills ()
	{
		base.EnterActiveSkills ();
        CreateArms();
	}
    void CreateArms()
    {
        if(m_player == null)
            return;

        // A player who cannot act gets no weapon, but the cooldown has already started because
        // base.EnterActiveSkills ran first.
        if (!m_player.canControl())
            return ;
        
		Vector3 dropPos = m_player.getHipPosition();

        // Offline, the weapon is dropped and the GoldHoop is created here at once. Online, a
        // network drop is done and the new weapon is sent to all clients with a fresh id, rather
        // than created locally.
        if (!clientMsgLogin.getMe().m_islogin_pclient)
        {
            
            m_player.m_BehaviorControl.DropWeapon();
            WeaponMgr.getMe().createWeapon(0, E_WeaponType.GoldHoop, dropPos, Quaternion.Euler(0,90,0));
        }
        else
        {
            m_player.m_BehaviorControl.NetWorkDropWeapon();
            long uuid = CreateUUID.CreateID();
            pClientMsgDropWeapon.getMe().SendWeaponDropToAllClient(uuid, E_WeaponType.GoldHoop, dropPos);
        }
    }
	
	public override void ExitActiveSkills ()
	{
		base.ExitActiveSkills ();
	}
}
