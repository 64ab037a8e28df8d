/*
 * A skin skill built around a broom collider found on the SaoBaAI child. PassiveSkill enables the
 * collider and makes it ignore the owner's own rigidbody colliders. While the skill is active,
 * clients hide the character's renderers and name display and spawn the loaded effect prefab at
 * the hip. Exit shows them again. The server only runs the base timing.
 */
using UnityEngine;

public class WitchPifuSkill : PlayerSkill {
    
	private BoxCollider m_boxCollider;
	private Renderer[] m_Renderers;
    private PlayerName NameMesh;
	
	private GameObject m_SkillTexiao;

	void Awake(){
		m_piFuType = EPiFuType.女巫;
		
		SaoBaAI saoba = transform.GetComponentInChildren<SaoBaAI>();
		
		m_boxCollider = saoba.GetComponent<BoxCollider>();
		m_SkillTexiao = Resources.Load<GameObject>("Prefabs/texiao/PifuTexiao/yueying");
	
	}
	
	public override void PassiveSkill ()
	{
		m_boxCollider.enabled = true;
        
        IgnoreCollision(m_player);
	}
	
	public override void EnterActiveSkills ()
	{
		base.EnterActiveSkills ();
		
		if(CommonConstants.isServer)
			return;
		ShowOrHideRenderer(false);
		
        Instantiate(m_SkillTexiao, m_player.getHipPosition(),Quaternion.identity);
    }
	
	public override void ExitActiveSkills ()
	{
		base.ExitActiveSkills ();
		
		if(CommonConstants.isServer)
			return;
		ShowOrHideRenderer(true);
	}
	
	public void IgnoreCollision(player _player){
		
		// m_PlayerRigidBodyMgr is used as is, so it must already be set when PassiveSkill runs.
		PlayerRigidBodyMgr playerRigidBodyMgr = _player.m_PlayerRigidBodyMgr;
		
		for(int i = 0 ;i < playerRigidBodyMgr.m_AllRigidBodies.Length;i++){
			
			Collider col  = playerRigidBodyMgr.m_AllRigidBodies[i].GetComponent<Collider>();
			
			Physics.IgnoreCollision(m_boxCollider,col,true);
		}
	}
	
	public void ShowOrHideRenderer(bool flag){
		
		// Renderers are gathered on every call, so newly added ones are included; any on objects
		// named bianfu keep their state.
		m_Renderers = transform.GetComponentsInChildren<Renderer>();
		
		for(int i = 0; i < m_Renderers.Length;i++){
                if (m_Renderers[i].gameObject.name == "bianfu")
                    continue;
			m_Renderers[i].enabled = flag;
		}
        // The name display is looked up on first use and reused afterwards.
        if (NameMesh == null)
        {
            NameMesh = m_player.m_CharactorNameShow.m_CharactorNameText;
        }
        NameMesh.m_Huangguan.enabled = flag;
        NameMesh.GetComponent<MeshRenderer>().enabled = flag;
	}
}
