/*
 * Freezes or releases the whole ragdoll. DisablePlayer stops every body, makes it kinematic and
 * turns its collider into a trigger, and EnablePlayer reverses this. Both do nothing until Init
 * has read the rigid body manager's array.
 */
using UnityEngine;

public class PlayerDisable
{
    private player m_player;
    private Rigidbody[] m_AllRigid;
    private PlayerRigidBodyMgr m_playerRigidBodyMgr;

    public PlayerDisable(player player)
    {
        m_player = player;
    }

    public void Init()
    {
        m_playerRigidBodyMgr = m_player.m_PlayerRigidBodyMgr;
        m_AllRigid = m_playerRigidBodyMgr.m_AllRigidBodies;
    }

    public void EnablePlayer()
    {
        if (m_AllRigid == null) return;
        for (int i = 0; i < m_AllRigid.Length; i++)
        {
            m_AllRigid[i].isKinematic = false;
            // Zeroed after release so the body starts at rest.
            m_AllRigid[i].velocity = Vector3.zero;
            // Uses the collider on the body's own GameObject and throws if there is none.
            m_AllRigid[i].gameObject.GetComponent<Collider>().isTrigger = false;
        }
    }
    public void DisablePlayer()
    {
        if (m_AllRigid == null) return;
        for (int i = 0; i < m_AllRigid.Length; i++)
        {
            // Cleared while the body is still dynamic, because a kinematic body ignores velocity.
            m_AllRigid[i].velocity = Vector3.zero;
            m_AllRigid[i].isKinematic = true;
            m_AllRigid[i].gameObject.GetComponent<Collider>().isTrigger = true;
        }
    }
}
