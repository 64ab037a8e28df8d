/*
 * Keeps the 4v4 character standing by removing part of its hip's downward speed on each physics
 * step. m_gravityFactor moves back toward 1 at m_gravityFactorReplySpeed per second. Once
 * m_StandUpMultiForce differs from its Awake value, it is reset after m_MultiForceReplyTime
 * seconds.
 */
using UnityEngine;

/// <summary>
/// 保持站立：启用时每个物理帧向上推住下落的臀部刚体，推力上限 = m_StandUpForce * m_StandUpMultiForce * m_gravityFactor。
/// 跳跃、下蹲等把 m_gravityFactor、m_StandUpMultiForce 清零，之后随时间恢复
/// </summary>
public class StayStanding_4v4 : MonoBehaviour
{
    public float m_StandUpForce = 60f;
    public int m_StandUpMultiForce = 1;
    public float m_gravityFactor = 1f;
    public float m_gravityFactorReplySpeed = 2f;    //m_gravityFactor 每秒恢复量
    public float m_MultiForceReplyTime = 0.3f;      //m_StandUpMultiForce 清零后多久恢复

    int m_startMultiForce;
    float m_multiForceTimer;
    Rigidbody m_hip;

    void Awake()
    {
        m_startMultiForce = m_StandUpMultiForce;
    }

    void Start()
    {
        Hip hip = GetComponentInChildren<Hip>();
        if (hip != null)
            m_hip = hip.GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        float dt = Time.fixedDeltaTime;
        m_gravityFactor = Mathf.MoveTowards(m_gravityFactor, 1f, m_gravityFactorReplySpeed * dt);
        if (m_StandUpMultiForce != m_startMultiForce)
        {
            m_multiForceTimer += dt;
            if (m_multiForceTimer >= m_MultiForceReplyTime)
            {
                m_StandUpMultiForce = m_startMultiForce;
                m_multiForceTimer = 0;
            }
        }
        // A rising or still hip gets no push.
        if (m_hip == null || m_hip.velocity.y >= 0f)
            return;
        //抵消臀部下落的速度，每帧最多抵消 推力 * 时间 / 质量
        float push = Mathf.Min(-m_hip.velocity.y, m_StandUpForce * m_StandUpMultiForce * m_gravityFactor * dt / m_hip.mass);
        m_hip.AddForce(Vector3.up * push, ForceMode.VelocityChange);
    }
}
