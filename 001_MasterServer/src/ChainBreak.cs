/*
 * On the server in DaLuanDou mode, a chain link loses its HingeJoint when hit by an object that
 * carries BulletBase. A link without a hinge has its rigidbody kept from moving on Z and from
 * turning about Y and Z. Clients and other modes do nothing.
 */
using UnityEngine;

class ChainBreak : MonoBehaviour
{
    // 铰链

    private HingeJoint m_HingeJoint;
    private Rigidbody m_Rigidbody;

    // Use this for initialization
    void Start()
    {
        m_HingeJoint = GetComponent<HingeJoint>();
        m_Rigidbody = GetComponent<Rigidbody>();
        if (xj_GameManager.getMe().GetMode() == GameMode.DaLuanDou)
        {
            if (!CommonConstants.isServer)
            {
                return;
            }
            if (m_HingeJoint == null)
            {
                if (m_Rigidbody)
                {
                    m_Rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
                }
            }
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (xj_GameManager.getMe().GetMode() == GameMode.DaLuanDou)
        {
            if (!CommonConstants.isServer)
            {
                return;
            }
            BulletBase bullet = collision.gameObject.GetComponent<BulletBase>();
            if (!bullet)
            {
                return;
            }
            // Only the joint is removed, so the link is freed from the chain but keeps its
            // rigidbody.
            Destroy(m_HingeJoint);
        }
    }
}
