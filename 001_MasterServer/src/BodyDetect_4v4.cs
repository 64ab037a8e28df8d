/*
 * Tracks ground contact for a 4v4 player in two ways. Collision callbacks count touching objects
 * outside the player's hierarchy, and IsBodyGround is true while that count is above zero.
 * FixedUpdate separately reports the head's height above the last known ground level, taken from a
 * downward ray or, failing that, from the latest contact point. It reports 0 until any ground has
 * been seen.
 */
using UnityEngine;

/// <summary>
/// 身体触地检测：碰撞回调记下与本角色以外物体的接触；每个物理帧量出头部到地面的距离
/// （向下射线，射线无结果时用最近一次接触点的高度）
/// </summary>
public class BodyDetect_4v4 : MonoBehaviour
{
    public bool mCanJumpWallRebound = true;   //蹬墙跳时能否被墙弹开
    public float m_RayLength = 10f;
    [HideInInspector]
    public float mheadDistanceToGround;

    Transform m_head;
    int m_contactCount;
    float m_groundY;
    bool m_hasGround;

    void Start()
    {
        Head head = GetComponentInChildren<Head>();
        m_head = head != null ? head.transform : transform;
    }

    void FixedUpdate()
    {
        if (m_head == null)
            return;
        RaycastHit hit;
        if (Physics.Raycast(m_head.position, Vector3.down, out hit, m_RayLength) && hit.transform.root != transform.root)
        {
            m_groundY = hit.point.y;
            m_hasGround = true;
        }
        // m_groundY is kept after the ray stops hitting, so the height is measured from the last
        // level found.
        mheadDistanceToGround = m_hasGround ? m_head.position.y - m_groundY : 0f;
    }

    public bool IsBodyGround()
    {
        return m_contactCount > 0;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.root == transform.root)
            return;
        m_contactCount++;
        if (collision.contacts != null && collision.contacts.Length > 0)
        {
            m_groundY = collision.contacts[0].point.y;
            m_hasGround = true;
        }
    }

    void OnCollisionExit(Collision collision)
    {
        if (collision.transform.root == transform.root)
            return;
        // The guard stops the count going negative when an exit has no matching enter, for example
        // after OnDisable has reset it.
        if (m_contactCount > 0)
            m_contactCount--;
    }

    void OnDisable()
    {
        // Contacts that end while disabled produce no exit, so the count starts fresh on enable.
        m_contactCount = 0;
    }
}
