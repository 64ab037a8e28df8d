/*
 * Switches which leg leads. On clients, when the legs' up axes diverge past m_LegAngle and
 * crossing is allowed, it flips the joint manager's forward-side flag, at most once per
 * m_switchTime seconds. Construct it, call Init once the player's joint manager is set, then call
 * Update every frame.
 */
using UnityEngine;

public class StepChangeControl
{
    private player m_player;
    private JointAnimationMgr m_JointMgr;
    private Rigidbody m_leftLeg;
    private Rigidbody m_rightLeg;
    public float m_LegAngle = 90;
    [HideInInspector]
    public x_PunchForce m_LeftKneeCollisionForGrounds;
    [HideInInspector]
    public x_PunchForce m_RightKneetCollisionForGrounds;
    public float m_switchTime = 0.2f;
    private float m_counter = 0;

    public StepChangeControl(player player)
    {
        m_player = player;
    }

    public void Init()
    {
        m_JointMgr = m_player.m_JointAnimationMgr;
        m_leftLeg = m_JointMgr.m_leftLeg;
        m_rightLeg = m_JointMgr.m_rightLeg;
        // Throws if no child carries LeftKnee or RightKnee.
        m_LeftKneeCollisionForGrounds = m_player.GetComponentInChildren<LeftKnee>().GetComponent<x_PunchForce>();
        m_RightKneetCollisionForGrounds = m_player.GetComponentInChildren<RightKnee>().GetComponent<x_PunchForce>();
    }
    public void Update()
    {
        // The server returns here, so the timer never runs there and flipping happens only on
        // clients.
        if (CommonConstants.isServer) { return; }
        m_counter += Time.deltaTime;
        if (m_leftLeg && m_rightLeg && m_counter > m_switchTime)
        {
            // With m_LegAngle at 90, legs 100° apart trigger a flip and legs 80° apart do not.
            if (Vector3.Angle(m_leftLeg.transform.up, m_rightLeg.transform.up) > m_LegAngle && m_JointMgr.m_CanStepCross == true)
            {
                m_JointMgr.m_IsleftSideForward = !m_JointMgr.m_IsleftSideForward;
                // The timer resets only on a flip, so the next flip needs another m_switchTime.
                m_counter = 0;
            }
        }
    }
}
