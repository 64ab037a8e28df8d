/*
 * Pushes the head and hip rigidbodies apart when they come closer than 0.8 units. Update measures
 * their distance and direction, and FixedUpdate uses those values, so the caller must run Update
 * for the force to track the pose. The distance starts at 1, so no force is applied before the
 * first Update.
 */
using UnityEngine;

public class HandlerBody 
{
    private player m_player;
    //刚体
    private Rigidbody m_Head;
    private Rigidbody m_Hip;
    ////弹簧力
    public float m_SpringFactor = 6000;
    
    //方向
    private Vector3 dir;

    private float m_SpringForce;

    private float m_constDistance = 0.8f;

    private float m_hip_HeadDistance = 1f;

    public HandlerBody(player player)
    {
        m_player = player;
        m_Head = m_player.GetComponentInChildren<Head>().GetComponent<Rigidbody>();
        m_Hip = m_player.GetComponentInChildren<Hip>().GetComponent<Rigidbody>();
    }

    public void FixedUpdate()
    {
        if (m_hip_HeadDistance < m_constDistance)
        {
            // Inside FixedUpdate, Time.deltaTime gives the fixed step. At a distance of 0.5 with a
            // step of 0.02, the force is 6000 / 0.5 × 0.02 = 240, which is under the clamp of 300.
            m_SpringForce = m_SpringFactor / m_hip_HeadDistance * Time.deltaTime;
 
            m_SpringForce = Mathf.Clamp(m_SpringForce,0,300);
            ////弹力作用在head上
            m_Head.AddForce(dir * m_SpringForce , ForceMode.Acceleration);

            // The hip is pushed the other way at half strength, for example 120 when the head
            // receives 240.
            m_Hip.AddForce(-dir * m_SpringForce/2, ForceMode.Acceleration);

        }
    }

    public void Update()
    {
          m_hip_HeadDistance = Vector3.Distance(m_Head.transform.position,m_Hip.transform.position);
          dir = (m_Head.transform.position - m_Hip.transform.position).normalized;
    }
}
