/*
 * Numbers the bodies the same way as the non-4v4 manager, but only in Awake. It re-indexes every
 * body, including those that already carry a RigidBodyIndexHolder. When no Hip is found, the first
 * collected body is used as the hip.
 */
using UnityEngine;

/// <summary>
/// 4v4 角色的全部刚体：Awake 收集并给每个刚体编号（RigidBodyIndexHolder），臀部刚体单独记下
/// </summary>
public class PlayerRigidBodyMgr_4v4 : MonoBehaviour
{
    [HideInInspector]
    public Rigidbody[] m_AllRigidBodies;
    [HideInInspector]
    public Rigidbody m_HipRigidBody;

    void Awake()
    {
        m_AllRigidBodies = GetComponentsInChildren<Rigidbody>();
        for (int i = 0; i < m_AllRigidBodies.Length; i++)
        {
            Rigidbody body = m_AllRigidBodies[i];
            RigidBodyIndexHolder holder = body.GetComponent<RigidBodyIndexHolder>();
            if (holder == null)
                holder = body.gameObject.AddComponent<RigidBodyIndexHolder>();
            // Every holder ends up matching its array slot, so getRigidbody(i) returns the body
            // whose holder reads i, for indexes up to 255.
            holder.InitIndex((byte)i);
        }
        Hip hip = GetComponentInChildren<Hip>();
        m_HipRigidBody = hip != null ? hip.GetComponent<Rigidbody>() : null;
        if (m_HipRigidBody == null && m_AllRigidBodies.Length > 0)
            m_HipRigidBody = m_AllRigidBodies[0];
    }

    /// <summary>按编号取刚体，编号越界返回 null</summary>
    public Rigidbody getRigidbody(int index)
    {
        if (m_AllRigidBodies == null || index < 0 || index >= m_AllRigidBodies.Length)
            return null;
        return m_AllRigidBodies[index];
    }
}
