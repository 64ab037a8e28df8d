/*
 * Collects every Rigidbody under the character once and numbers each by its position in the
 * GetComponentsInChildren result. getRigidbody(index) uses that numbering to turn a network index
 * back into a body. The null check lets Init run only once, whether Awake or player.Awake calls it
 * first.
 */
using UnityEngine;

/// <summary>
/// 角色全部刚体：按层级顺序编号（RigidBodyIndexHolder），网络消息里用序号指定受击部位
/// </summary>
public class PlayerRigidBodyMgr : MonoBehaviour
{
    [System.NonSerialized]
    public Rigidbody[] m_AllRigidBodies;
    [System.NonSerialized]
    public Rigidbody m_HipRigidBody;

    void Awake()
    {
        Init();
    }

    // player.Awake 也会调用，保证在它之前完成
    public void Init()
    {
        if (m_AllRigidBodies != null)
        {
            return;
        }
        m_AllRigidBodies = GetComponentsInChildren<Rigidbody>();
        for (int i = 0; i < m_AllRigidBodies.Length; i++)
        {
            RigidBodyIndexHolder holder = m_AllRigidBodies[i].GetComponent<RigidBodyIndexHolder>();
            if (holder == null)
            {
                holder = m_AllRigidBodies[i].gameObject.AddComponent<RigidBodyIndexHolder>();
                // Only holders added here get index i. A holder already on the body keeps its own
                // index. The byte cast wraps after 255, so i = 256 becomes 0.
                holder.InitIndex((byte)i);
            }
        }
        Hip hip = GetComponentInChildren<Hip>();
        if (hip != null)
        {
            m_HipRigidBody = hip.GetComponent<Rigidbody>();
        }
    }

    public Rigidbody getRigidbody(int index)
    {
        if (m_AllRigidBodies == null || index < 0 || index >= m_AllRigidBodies.Length)
        {
            return null;
        }
        return m_AllRigidBodies[index];
    }
}
