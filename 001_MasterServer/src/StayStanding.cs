/*
 * Keeps a ragdoll upright on each physics step. Every body in JointAnimationMgr's m_rigids gets an
 * extra downward acceleration of m_Gravity * m_gravityFactor. When BodyDetect reports the body
 * grounded and the head sits below SetRigidbodysPara's balance height, the head is pushed up and
 * each leg is pushed down with half that force. Both multipliers climb back toward 1 at
 * m_RecoverSpeed per second; at the default 2, that takes 0.5 s from 0.
 */
using UnityEngine;

/// <summary>
/// 让角色站立：头低于平衡高度时向上扶头、向下压脚；跳跃/入水时清零的重力系数、下蹲时清零的扶力倍数会逐渐恢复
/// </summary>
public class StayStanding : MonoBehaviour
{
    public int m_UpMuliForceFadeSpeed = 400;    // 上扶力强度
    public float m_Gravity = 20f;               // 额外重力
    public float m_RecoverSpeed = 2f;           // 每秒恢复量
    [HideInInspector]
    public float m_StandUpMultiForce = 1;       // 扶力倍数
    [HideInInspector]
    public float m_gravityFactor = 1;           // 额外重力系数

    player m_player;

    void Start()
    {
        m_player = GetComponent<player>();
    }

    void FixedUpdate()
    {
        float dt = Time.fixedDeltaTime;
        // Recovery runs before the null checks, so the multipliers keep recovering even when the
        // player components are missing.
        m_StandUpMultiForce = Mathf.Clamp(m_StandUpMultiForce + m_RecoverSpeed * dt, 0, 1);
        m_gravityFactor = Mathf.Clamp(m_gravityFactor + m_RecoverSpeed * dt, 0, 1);
        if (m_player == null || m_player.m_JointAnimationMgr == null)
        {
            return;
        }
        JointAnimationMgr joints = m_player.m_JointAnimationMgr;
        for (int i = 0; i < joints.m_rigids.Length; i++)
        {
            joints.m_rigids[i].AddForce(Vector3.down * m_Gravity * m_gravityFactor, ForceMode.Acceleration);
        }
        if (m_player.m_BodyDetect == null || !m_player.m_BodyDetect.IsBodyGround())
        {
            return;
        }
        float balance = m_player.m_SetRigidbodysPara.m_headBalanceHeight;
        if (m_player.m_BodyDetect.mheadDistanceToGround >= balance)
        {
            return;
        }
        // 离平衡高度越远扶力越大
        float up = m_UpMuliForceFadeSpeed * m_StandUpMultiForce * (balance - m_player.m_BodyDetect.mheadDistanceToGround) / balance;
        joints.m_head.AddForce(Vector3.up * up, ForceMode.Acceleration);
        joints.m_leftLeg.AddForce(Vector3.down * up * 0.5f, ForceMode.Acceleration);
        joints.m_rightLeg.AddForce(Vector3.down * up * 0.5f, ForceMode.Acceleration);
    }
}
