/*
 * Counts bullet hits on a placed spark. The first two hits only advance m_state. Every later hit,
 * on the server only, sends a destroy message with the owner's play id and this spark's index in
 * the owner's m_allSparks.
 */
using UnityEngine;

public class AllSpark_4v4 : MonoBehaviour {
    [HideInInspector]
    public AngelCreationPifuSkill_4v4 m_angelCreationPifuSkill;

    /// <summary>
    /// Hit stage: 1 before any bullet, 2 after one bullet, 3 after two, and it stays at 3.
    /// </summary>
    int m_state = 1;

    void OnCollisionEnter(Collision collision)
    {       
        Rigidbody rig = collision.gameObject.GetComponent<Rigidbody>();
        if (rig == null) return;

        // Only hits whose rigidbody root carries BulletBase_4v4 count; other collisions leave the
        // stage unchanged.
        BulletBase_4v4 bullet =  rig.transform.root.GetComponent<BulletBase_4v4>();
        if (bullet == null) return;

        if(m_state == 1) 
        {
            m_state = 2;
            return;
        }

        if (m_state == 2)
        {
            m_state = 3;
            return;
        }

        if (m_state != 3) return;

        if (CommonConstants.isServer == false) return;

        int index = m_angelCreationPifuSkill.m_allSparks.IndexOf(this);
        if (index == -1) return;

        M4v4ClientMsgDestroyAllSpark.getMe().Send(m_angelCreationPifuSkill.m_player.m_playid, index);      
    }
}
