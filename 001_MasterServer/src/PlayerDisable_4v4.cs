/*
 * Freezes or restores every rigidbody that PlayerRigidBodyMgr_4v4 collects, zeroing its velocity
 * and switching its kinematic and trigger flags together. Before Start runs, both calls do
 * nothing.
 */
using UnityEngine;

public class PlayerDisable_4v4 : MonoBehaviour {

    Rigidbody[] m_AllRigid;

    PlayerRigidBodyMgr_4v4 m_playerRigidBodyMgr;
    public void Start()
    {
        m_playerRigidBodyMgr = GetComponent<PlayerRigidBodyMgr_4v4>();
        m_AllRigid = m_playerRigidBodyMgr.m_AllRigidBodies; 
    }
  

    public void EnablePlayer()
    {
        if (m_AllRigid == null)
        {
            return; 
        }

        for (int i = 0; i < m_AllRigid.Length; i++)
        {
            m_AllRigid[i].isKinematic = false;

            m_AllRigid[i].velocity = Vector3.zero;
            // Every rigidbody's object needs a Collider, or this throws.
            m_AllRigid[i].gameObject.GetComponent<Collider>().isTrigger = false; 
        }
    }

    public void DisablePlayer()
    {
        if (m_AllRigid == null)
        {
            return; 
        }

        for (int i = 0; i < m_AllRigid.Length; i++) 
        {
            m_AllRigid[i].velocity = Vector3.zero;
            m_AllRigid[i].isKinematic = true;
            m_AllRigid[i].gameObject.GetComponent<Collider>().isTrigger = true;
        }
    }
}
