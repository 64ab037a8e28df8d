/*
 * Measures how far the player's head is above the ground on each physics step, and IsBodyGround
 * turns that into an on-ground test. The ray starts at the lower leg and ignores hits on the
 * player's own hierarchy. The limit comes from SetRigidbodysPara's head balance height, or 1.9
 * when that is missing.
 */
using UnityEngine;

/// <summary>
/// 检测身体离地：从较低的脚向下打射线，算出头到地面的距离
/// </summary>
public class BodyDetect : MonoBehaviour
{
    public float m_RayLength = 20f;             // 射线长度，打不到地面时的距离
    [HideInInspector]
    public float mheadDistanceToGround = 20f;   // 头到地面的距离
    [HideInInspector]
    public bool mCanJumpWallRebound = true;     // 蹬墙跳时是否被墙弹开

    player m_player;

    void Start()
    {
        m_player = GetComponent<player>();
    }

    void FixedUpdate()
    {
        if (m_player == null || m_player.m_JointAnimationMgr == null)
        {
            return;
        }
        JointAnimationMgr joints = m_player.m_JointAnimationMgr;
        Vector3 foot = joints.m_leftLeg.position.y < joints.m_rightLeg.position.y ? joints.m_leftLeg.position : joints.m_rightLeg.position;
        RaycastHit hit;
        if (Physics.Raycast(foot, Vector3.down, out hit, m_RayLength) && hit.transform != null && hit.transform.root != transform.root)
        {
            // This is head height above the foot plus the foot's distance to the ground. For
            // example, 1.8 + 0.3 = 2.1, which counts as grounded for a balance of 1.9 because 2.1
            // ≤ 2.4.
            mheadDistanceToGround = joints.m_head.position.y - foot.y + hit.distance;
        }
        else
        {
            // With the default 20, a miss always reads as airborne unless the balance height is
            // near the ray length.
            mheadDistanceToGround = m_RayLength;
        }
    }

    // 头的高度不超过平衡高度 + 0.5 时算站在地上
    public bool IsBodyGround()
    {
        float balance = 1.9f;
        if (m_player != null && m_player.m_SetRigidbodysPara != null)
        {
            balance = m_player.m_SetRigidbodysPara.m_headBalanceHeight;
        }
        return mheadDistanceToGround <= balance + 0.5f;
    }
}
