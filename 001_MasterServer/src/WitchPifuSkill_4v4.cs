/*
 * Witch skin skill. Its passive stops the collider found on the SaoBaAI child from colliding with
 * this player's own rigidbodies. Its active skill makes the player invisible on clients by
 * disabling renderers and the name display, and restores them on exit. The server runs the base
 * skill steps but skips every visual change.
 */
using UnityEngine;

/// <summary>
/// 皮肤6--女巫皮肤技能
/// InvisibilityEffect--隐身效果
/// </summary>
public class WitchPifuSkill_4v4 : PlayerSkill_4v4
{
    BoxCollider m_boxCollider;   //女巫的boxcollider（小怪对女巫保留boxcollider）
    private Renderer[] m_Renderers;  //组件集的渲染
    PlayerName NameMesh;
    GameObject m_SkillTexiao;

    private void Awake()
    {
        m_piFuType = EPiFuType.女巫;

        SaoBaAI saoBaAI = transform.GetComponentInChildren<SaoBaAI>();
        // Awake needs a SaoBaAI in the children; the collider and effect prefab found here are
        // used by all later calls.
        m_boxCollider = saoBaAI.GetComponent<BoxCollider>();
        m_SkillTexiao = Resources.Load<GameObject>("Prefabs/texiao/PifuTexiao/yueying");
    }

    /// <summary>
    /// 女巫和小怪（包括小兵）、女巫和女巫不发生碰撞
    /// </summary>
    public override void PassiveSkill()
    {
        m_boxCollider.enabled = true;
        IgnoreCollision(m_player);
    }
	
    //隐身
	public override void EnterActiveSkills ()
    {
        base.EnterActiveSkills();
        if (CommonConstants.isServer)
        {
            return;
        }
        ShowOrHideRenderer(false);
        GameObject.Instantiate(m_SkillTexiao, m_player.getHipPosition(), Quaternion.identity);
    }

    //结束隐身
    public override void ExitActiveSkills()
    {
        base.ExitActiveSkills();
        if (CommonConstants.isServer)
        {
            return;
        }
        ShowOrHideRenderer(true);
    }

    //不发生碰撞
    public void IgnoreCollision(Player_4v4 _player)
    {
        if ( _player.m_PlayerRigidBodyMgr == null )
        {
            // The rigidbody manager is fetched lazily if the player has none yet.
            _player.m_PlayerRigidBodyMgr = _player.GetComponent<PlayerRigidBodyMgr_4v4>();
        }
        var playerRBMgr = _player.m_PlayerRigidBodyMgr;
        for ( int i = 0; i < playerRBMgr.m_AllRigidBodies.Length; ++i )
        {
            // Each rigidbody's first Collider is set to ignore the witch box collider.
            Collider coll = playerRBMgr.m_AllRigidBodies[i].GetComponent<Collider>();
            Physics.IgnoreCollision(m_boxCollider, coll, true);
        }
    }

    //把身上组件集的渲染都打开或关掉
    public void ShowOrHideRenderer(bool flag)
    {
        // Renderers are queried on every call. By default inactive children are not included, so
        // their renderers are left as they are.
        m_Renderers = transform.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < m_Renderers.Length; i++)
        {
            // Objects named bianfu keep their renderer state either way.
            if (m_Renderers[i].gameObject.name == "bianfu")
            {
                continue;
            }
            m_Renderers[i].enabled = flag;
        }

        if (NameMesh == null)
        {
            NameMesh = m_player.m_CharactorNameShow.m_CharactorNameText;
        }

        NameMesh.m_Huangguan.enabled = flag;
        NameMesh.GetComponent<MeshRenderer>().enabled = flag;
    }
}
