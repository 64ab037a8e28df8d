/*
 * Gathers the ragdoll's rigidbodies by finding each body-part component type among the player's
 * children and taking the Rigidbody on that object. It also runs every leg or joint animation with
 * one shared side flag. The constructor does all the lookups once. Init links movement and body
 * detection and must run after the player has assigned them. Other classes read the public
 * rigidbody fields and m_rigids.
 */
using UnityEngine;


public class JointAnimationMgr 
{

    //public
    public Rigidbody m_leftLeg;
    public Rigidbody m_rightLeg;
    public Rigidbody m_rightknee, m_leftknee, m_torso;
    public Rigidbody m_righthand, m_lefthand, m_rightelbow, m_leftelbow;
    public Rigidbody m_rightArm, m_leftArm, m_neck, m_hip, m_head;
    public Rigidbody[] m_rigids;
    /// <summary>
    /// Passed unchanged to every C_JointAnimation on each RunAnimation call.
    /// </summary>
    public bool m_IsleftSideForward = false;

    //trigger
    public bool m_CanStepCross;

    //private
    private player m_player;

    private x_PunchForce[] m_coll;

    private C_JointAnimation[] m_jointAnimations;

    private BodyDetect m_bodydetect;

    private C_Movement m_c_movement;


    public JointAnimationMgr(player player)
    {
        m_player = player;
        // If a part component is missing, GetComponentInChildren returns null and the GetComponent
        // call throws, so construction fails.
        m_leftLeg   = m_player.GetComponentInChildren<LeftLeg>().GetComponent<Rigidbody>();
        m_rightLeg  = m_player.GetComponentInChildren<RightLeg>().GetComponent<Rigidbody>();
        m_rightknee = m_player.GetComponentInChildren<RightKnee>().GetComponent<Rigidbody>();
        m_leftknee  = m_player.GetComponentInChildren<LeftKnee>().GetComponent<Rigidbody>();
       
        m_righthand = m_player.GetComponentInChildren<RightHand>().GetComponent<Rigidbody>();
        m_lefthand  = m_player.GetComponentInChildren<LeftHand>().GetComponent<Rigidbody>();
        
        m_torso     = m_player.GetComponentInChildren<Torso>().GetComponent<Rigidbody>();
        m_hip       = m_player.GetComponentInChildren<Hip>().GetComponent<Rigidbody>();
        m_head      = m_player.GetComponentInChildren<Head>().GetComponent<Rigidbody>();
        m_neck      = m_player.GetComponentInChildren<Neck>().GetComponent<Rigidbody>();

        m_rightelbow = m_player.GetComponentInChildren<RightElbow>().GetComponent<Rigidbody>();
        m_leftelbow  = m_player.GetComponentInChildren<LeftElbow>().GetComponent<Rigidbody>();

        m_leftArm  = m_player.GetComponentInChildren<LeftArm>().GetComponent<Rigidbody>();
        m_rightArm = m_player.GetComponentInChildren<RightArm>().GetComponent<Rigidbody>();

        // Holds every Rigidbody found under the player, not only the named parts; by default
        // inactive children are skipped.
        m_rigids    = m_player.GetComponentsInChildren<Rigidbody>();
        
        m_coll  = m_player.GetComponentsInChildren<x_PunchForce>();

        // Collected once at construction, so joint animations added later are never driven by
        // RunAnimation.
        m_jointAnimations = m_player.GetComponentsInChildren<C_JointAnimation>();
    }

    /// <summary>
    /// Only reads m_Movement and m_BodyDetect at the time of the call, so it must follow their
    /// assignment on the player.
    /// </summary>
    public void Init()
    {
        m_c_movement = m_player.m_Movement;
        m_bodydetect = m_player.m_BodyDetect;
    }


    public void RunAnimation()
    {
        // Animations run in the order GetComponentsInChildren returned them, which follows the
        // hierarchy.
        for (int i = 0;i < m_jointAnimations.Length;i++)
        {
            m_jointAnimations[i].JointAnimate(m_IsleftSideForward);
        }
    }

}
