/*
 * Cowboy skin. The passive enables a cape collider found at a fixed child path and makes it ignore
 * every collider of the player's own rigidbodies. The active turns on an aim assist run from
 * Update: in 4v4 mode, for the controlling player holding a weapon, it turns the aim base toward
 * the room player whose hip lies at the smallest angle from the current aim and moves a marker
 * effect onto that hip. ExitActiveSkills turns the assist off and hides the marker.
 */
using UnityEngine;

public class CowboyPifuSkill_4v4 : PlayerSkill_4v4 {
    public Transform m_SkillTexiao;
    BoxCollider m_boxCollider;
    BehaviorControl_4v4 m_BehaviorControl;

    bool m_isopenAimAssist;

    void Awake()
    {  
        m_piFuType = EPiFuType.牛仔;
         // The child path must exist on the player prefab, since the collider is looked up only
         // here.
         Transform collider = transform.Find("Rigidbodies/Hip/Pifeng/PifuCollider");
        m_boxCollider =  collider.GetComponent<BoxCollider>();

        m_BehaviorControl =  transform.GetComponent<BehaviorControl_4v4>();

        m_SkillTexiao.gameObject.SetActive(false);
    }

    void Update()
    {
        if(m_isopenAimAssist)
            AimAssist();
    }

    public override void PassiveSkill()
    {
        m_boxCollider.enabled = true;
        IgnoreCollision(m_player);
    }

    public override void EnterActiveSkills()
    {
        base.EnterActiveSkills();
        m_isopenAimAssist = true;
    }

    public override void ExitActiveSkills()
    {
        base.ExitActiveSkills();
        m_isopenAimAssist = false;
        m_SkillTexiao.gameObject.SetActive(false);
    }

    public void IgnoreCollision(Player_4v4 _player)
    {
        if (_player.m_PlayerRigidBodyMgr == null)
        {
            _player.m_PlayerRigidBodyMgr = _player.GetComponent<PlayerRigidBodyMgr_4v4>();
        }

        PlayerRigidBodyMgr_4v4 rigidBodyMgr = _player.m_PlayerRigidBodyMgr;

        // Every rigidbody the manager lists is paired with the cape collider, so the cape never
        // collides with its own wearer.
        for (int i = 0; i < rigidBodyMgr.m_AllRigidBodies.Length; i++)
        {
            Collider rigidCollider = rigidBodyMgr.m_AllRigidBodies[i].GetComponent<Collider>();
            Physics.IgnoreCollision(m_boxCollider, rigidCollider, true);
        }
    }

    public void AimAssist()
    {

        if(Singleton<xj_GameManager>.getMe().GetMode() != GameMode.M4v4)
        {
            return;
        }

        if (!m_player.canControl())
        {
            return;
        }

        if (m_BehaviorControl.mfight == Fight.EMPTY)
        {
            return;
        }

        if(m_BehaviorControl.GetCurWeapon() == null)
        {
            return;
        }

        // The marker is shown on the first assisted frame and hidden only in ExitActiveSkills.
        if(m_SkillTexiao.gameObject.activeInHierarchy == false)
        {
            m_SkillTexiao.gameObject.SetActive(true);
        }

        Vector3 minMagnitudevector = Vector3.zero;
        // 180 degrees is the largest angle Vector3.Angle returns, so any other player qualifies.
        // Only larger angles are skipped, so on a tie the later player wins: angles 40, 25, 25
        // pick the third.
        float minMagnitude = 180;
        Player_4v4 targetplayer = null;
        // Every room player except this one is a candidate, with no team or distance filter.
        for(int i = 0;i < p4v4ClientRoomMgr.getMe().m_roomplayerMap.Count; i++)
        {
            Player_4v4 player = p4v4ClientRoomMgr.getMe().m_roomplayerMap.getDataByIndex(i);
            if (player == m_player)
            {
                continue;
            }
            Vector3 vector =  player.getHipPosition() - m_BehaviorControl.GetCurWeapon().transform.position;
            float angle = Vector3.Angle(m_BehaviorControl.mAimBase.forward, vector);
            if (angle > minMagnitude)
            {
                continue;
            }
            minMagnitude = angle;
            minMagnitudevector = vector;
            targetplayer = player;
            
        }

        // z is dropped so the aim direction stays in the XY plane.
        minMagnitudevector = new Vector3(minMagnitudevector.x, minMagnitudevector.y, 0);
        // With no other player the vector stays zero and is still passed on.
        m_BehaviorControl.SetAimBaseRotation_mobile(minMagnitudevector);

        if(targetplayer == null)
        {
            return;
        }

        m_SkillTexiao.position = targetplayer.getHipPosition();
    }

}
