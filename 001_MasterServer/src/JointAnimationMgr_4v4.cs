/*
 * Collects references to a ragdoll's body-part rigidbodies and drives its joint animations. Awake
 * finds each part through a marker component on a child and also stores every rigidbody under the
 * object. Start, which runs after every Awake, fetches the player's movement and body-detection
 * components plus all x_PunchForce and C_JointAnimation_4v4 components in the children.
 * RunAnimation forwards the shared lead-side flag to each joint animation, so it needs Start to
 * have run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class JointAnimationMgr_4v4:MonoBehaviour
{   
    [HideInInspector]
    public Rigidbody m_leftLeg;
    [HideInInspector]
    public Rigidbody m_rightLeg;
    [HideInInspector]
    public Rigidbody m_rightknee;
    [HideInInspector]
    public Rigidbody m_leftknee;

    [HideInInspector]
    public Rigidbody m_torso;
    [HideInInspector]
    public Rigidbody m_righthand;
    [HideInInspector]
    public Rigidbody m_lefthand;
    [HideInInspector]
    public Rigidbody m_rightelbow;
    [HideInInspector]
    public Rigidbody m_leftelbow;
    [HideInInspector]
    public Rigidbody m_rightArm;
    [HideInInspector]
    public Rigidbody m_leftArm;
    [HideInInspector]
    public Rigidbody m_neck;
    [HideInInspector]
    public Rigidbody m_hip;
    [HideInInspector]
    public Rigidbody m_head;
    [HideInInspector]
    public Rigidbody[] m_rigids;
    [HideInInspector]    
    public bool m_IsleftSideForward;//冲刺方向
    [HideInInspector]
    public bool m_CanStepCross;//是否可以大跨步

    //Body Jump
    private x_PunchForce[] m_coll;//脚部物体
    private C_JointAnimation_4v4[] m_jointAnimations;
    private BodyDetect_4v4 m_bodydetect;
    private C_Movement_4v4 m_c_movement;
   
    private Player_4v4 m_player;

    private void Awake()
    {

        // Each marker must be found on a child with a Rigidbody. If GetComponentInChildren returns
        // null, the chained GetComponent call throws and the remaining references stay unset.
        m_leftLeg = GetComponentInChildren<LeftLeg>().GetComponent<Rigidbody>();
        m_rightLeg = GetComponentInChildren<RightLeg>().GetComponent<Rigidbody>();
        m_rightknee = GetComponentInChildren<RightKnee>().GetComponent<Rigidbody>();
        m_leftknee = GetComponentInChildren<LeftKnee>().GetComponent<Rigidbody>();
        m_righthand = GetComponentInChildren<RightHand>().GetComponent<Rigidbody>();
        m_lefthand = GetComponentInChildren<LeftHand>().GetComponent<Rigidbody>();
        m_torso = GetComponentInChildren<Torso>().GetComponent<Rigidbody>();
        m_hip = GetComponentInChildren<Hip>().GetComponent<Rigidbody>();
        m_head = GetComponentInChildren<Head>().GetComponent<Rigidbody>();
        m_neck = GetComponentInChildren<Neck>().GetComponent<Rigidbody>();
        m_rightelbow = GetComponentInChildren<RightElbow>().GetComponent<Rigidbody>();
        m_leftelbow = GetComponentInChildren<LeftElbow>().GetComponent<Rigidbody>();
        m_leftArm = GetComponentInChildren<LeftArm>().GetComponent<Rigidbody>();
        m_rightArm = GetComponentInChildren<RightArm>().GetComponent<Rigidbody>();
        // Holds every Rigidbody under this object, including the parts referenced individually
        // above.
        m_rigids = GetComponentsInChildren<Rigidbody>();
    }

    private void Start()
    {
        // Done in Start rather than Awake so that the player's own components have finished their
        // Awake.
        m_player = GetComponent<Player_4v4>();
        m_c_movement = m_player.m_Movement;
        m_bodydetect = m_player.m_BodyDetect;
        m_coll = GetComponentsInChildren<x_PunchForce>();
        m_jointAnimations = GetComponentsInChildren<C_JointAnimation_4v4>();
    }

    public void RunAnimation()
    {       
        // If Start has not run yet, the array is null and this loop throws.
        for (int i = 0; i < m_jointAnimations.Length; ++i)
        {
            m_jointAnimations[i].JointAnimate(m_IsleftSideForward);
        }
    }   
}
