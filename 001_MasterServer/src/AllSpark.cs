/*
 * Counts bullet hits on a placed spark, on the server only. The third hit sends a removal request
 * that names the spark by its index in the owning skill's m_allSparks list, not by object.
 */
using UnityEngine;
public class AllSpark : MonoBehaviour {
    [HideInInspector]
    public AngelCreationPifuSkill m_angelCreationPifuSkill;
    private int m_state = 1; //1正常光芒 2有碎片伤害 3在没有碎片伤害
    void OnCollisionEnter(Collision collision) //碰撞检测已经在client做了 只有server才需要检测碰撞
    {
        if (!CommonConstants.isServer)
        {
            return;
        }
        Rigidbody r = collision.gameObject.GetComponent<Rigidbody>();
        if (r==null)
        {
            return;
        }
        // A hit counts only when the collider's rigidbody sits in a hierarchy whose root carries
        // BulletBase.
        BulletBase bullet = r.transform.root.GetComponent<BulletBase>();
        if (bullet == null)
        {
            return;
        }
        

        if (m_state==1)
        {
            m_state = 2;
        }
        else if (m_state==2)
        {
            m_state = 3;
        }
        else if (m_state==3)
        {
            int index = m_angelCreationPifuSkill.m_allSparks.IndexOf(this);
            if (index==-1)
            {
                return;
            }
            // The state stays 3, so every later hit sends the request again while the spark is
            // still in the list.
            pClientMsgDestroyAllSpark.getMe().Send(m_angelCreationPifuSkill.m_player.m_playid, index);
        }
    }
}
