/*
 * A skin skill with a cape collider as its passive part and aim assist while active. Awake finds
 * the collider on a fixed child path. PassiveSkill enables it and makes it ignore each collider of
 * the owner's own rigidbodies. While m_isopenAimAssist is set, Update runs AimAssist every frame.
 * In DaLuanDou mode, with a weapon held, AimAssist turns the aim toward the room player whose hip
 * is at the smallest angle from the aim base's forward direction, and puts the effect on that
 * player's hip.
 */
using UnityEngine;

public class CowboyPifuSkill : PlayerSkill{
	private BoxCollider m_boxCollider;
	private BehaviorControl m_BehaviorControl;
	
	public Transform m_SkillTexiao;
	void Awake(){
		m_piFuType = EPiFuType.牛仔;
		// This path must exist under this object, because Find returns null otherwise.
		Transform pifeng = transform.Find("Rigidbodies/Hip/Pifeng/PifuCollider");
		m_boxCollider = pifeng.GetComponent<BoxCollider>();
		m_BehaviorControl = transform.GetComponent<BehaviorControl>();
		m_SkillTexiao.gameObject.SetActive(false);
	}
	void Update(){
		if(m_isopenAimAssist){
			AimAssist();
		}
	}
	public override void PassiveSkill ()
	{
		m_boxCollider.enabled = true;
		IgnoreCollision(m_player);
	}
	private  bool m_isopenAimAssist;
	public override void EnterActiveSkills ()
	{
		base.EnterActiveSkills ();
		m_isopenAimAssist = true;
	}
	
	public override void ExitActiveSkills ()
	{
		base.ExitActiveSkills ();
		m_isopenAimAssist = false;
		//关闭特效
		m_SkillTexiao.gameObject.SetActive(false);
	}
	
	public void IgnoreCollision(player _player){
		
		if(_player.m_PlayerRigidBodyMgr==null)
			_player.m_PlayerRigidBodyMgr = _player.GetComponent<PlayerRigidBodyMgr>();
		
		PlayerRigidBodyMgr playerRigidBodyMgr = _player.m_PlayerRigidBodyMgr;
		for(int i = 0 ;i < playerRigidBodyMgr.m_AllRigidBodies.Length;i++){
			
			Collider col  = playerRigidBodyMgr.m_AllRigidBodies[i].GetComponent<Collider>();
			
			Physics.IgnoreCollision(m_boxCollider,col,true);
		}
	}
	public void AimAssist(){
		
		if(Singleton<xj_GameManager>.getMe().GetMode() != GameMode.DaLuanDou)
			return;
		
		if(m_player.canControl() ==false)
			return;
		
		if(m_BehaviorControl.mfight == Fight.EMPTY)
			return;
		
		if(!m_BehaviorControl.m_weapon)
			return;
		
		if(m_SkillTexiao.gameObject.activeInHierarchy==false)
			m_SkillTexiao.gameObject.SetActive(true);
		
		Vector3 EnmeyDir = Vector3.zero;
		
		// Starting at 180, the largest value Vector3.Angle returns, means the first other player
		// is always taken. A later player replaces it when its angle is not larger, so on a tie
		// the later player wins.
		float minAngle =180f;
		player target =null;
		for(int i = 0 ;i < Singleton<pClientRoomMgr>.getMe().m_roomplayerMap.Count;i++)
		{
			player eplayer = Singleton<pClientRoomMgr>.getMe().m_roomplayerMap.getDataByIndex(i);
			
			if(eplayer == m_player)
				continue;
			
			Vector3 tempenmeyDir =  eplayer.getHipPosition() - m_BehaviorControl.m_weapon.transform.position; 
			
			float angle = Vector3.Angle(m_BehaviorControl.mAimBase.forward,tempenmeyDir);
			
			if(angle > minAngle)
				continue;
			
			minAngle = angle;
			EnmeyDir = tempenmeyDir;
			target = eplayer;
		}
		// Z is dropped so the aim stays in the XY plane; with no other player in the room the
		// direction stays zero.
		EnmeyDir = new Vector3(EnmeyDir.x,EnmeyDir.y,0f);
		m_BehaviorControl.SetAimBaseRotation_mobile(EnmeyDir);
		
		if(target== null)
			return ;
		
		m_SkillTexiao.position = target.getHipPosition();
			
	}
}
