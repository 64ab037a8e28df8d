/*
 * Swaps which leg leads when the two legs, read from the joint animation manager, spread wider
 * than m_LegAngle, with at least m_switchTime between swaps.
 */
using UnityEngine;

public class StepChangeControl_4v4 : MonoBehaviour
{
    public float m_LegAngle = 90f;
    public float m_switchTime = 0.2f;

    [HideInInspector]
    public x_PunchForce m_LeftKneeCollisionForGrounds;
    [HideInInspector]
    public x_PunchForce m_RightKneetCollisionForGrounds;

    Player_4v4 m_player;
    JointAnimationMgr_4v4 m_JointMgr;

    private Rigidbody m_leftLeg;
    private Rigidbody m_rightLeg;
    private float m_counter;

    private void Start()
    {
        m_player = GetComponent<Player_4v4>();
        m_JointMgr = m_player.m_JointAnimationMgr;
        m_leftLeg = m_JointMgr.m_leftLeg;
        m_rightLeg = m_JointMgr.m_rightLeg;
        m_LeftKneeCollisionForGrounds = GetComponentInChildren<LeftKnee>().GetComponent<x_PunchForce>();
        m_RightKneetCollisionForGrounds = GetComponentInChildren<RightKnee>().GetComponent<x_PunchForce>();
    }

    private void Update()
    {
        m_counter += Time.deltaTime;
        // The counter keeps running while m_CanStepCross is false, so a swap happens at once when
        // crossing is allowed again.
        if (m_leftLeg && m_rightLeg && m_counter > m_switchTime && Vector3.Angle(m_leftLeg.transform.up, m_rightLeg.transform.up) > m_LegAngle)
        {
            if (m_JointMgr.m_CanStepCross)
            {
                m_JointMgr.m_IsleftSideForward = !m_JointMgr.m_IsleftSideForward;
                m_counter = 0;
            }
        }
    }
}
