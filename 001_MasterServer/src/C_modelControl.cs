/*
 * Drives a display model's bones from the physics ragdoll of the player on the object named
 * Character. Start takes the ragdoll rigidbodies from that player's JointAnimationMgr and finds
 * each model bone by its M_ marker component under this object. FixedUpdate then copies the hip
 * pose and aims the limb bones each physics step. LookRotation lays each model bone's local z axis
 * along its limb, with local y toward the neck's right axis, negated on the left side.
 */
using UnityEngine;

public class C_modelControl : MonoBehaviour
{
    private player _player;
    //-----------------model------------------------------------
    //控制模型的骨骼
    private Rigidbody mLeft_Elbow;//左手肘
    private Rigidbody mRight_Elbow;//右手肘
    private Rigidbody mLeftArm;//左肩膀
    private Rigidbody mRightArm;
    private Rigidbody mLeftHand;//左手
    private Rigidbody mRightHand;
    private Rigidbody mRightLeg;
    private Rigidbody mLeftLeg;
    private Rigidbody mRightKnee;
    private Rigidbody mLeftknee;
    private Rigidbody mHead;
    private Rigidbody mNeck;
    private Rigidbody mHip;
    //------------------------------------
    //---------需要同步的模型的骨骼组件-----------------------------------
    private Transform mModelLeftArm;//左肩膀
    private Transform mModelRightArm;//右肩膀
    private Transform mModelLeftElbow;//左手肘
    private Transform mModelRightElbow;
    private Transform mModelRightHand;
    private Transform mModelLeftHand;
    private Transform mModelRightLeg;
    private Transform mModelLeftLeg;
    private Transform mModelLeftKnee;
    private Transform mModelRightKnee;
    private Transform mModelHip;
    private Transform mModelHead;

    private Transform mTargetRotation;

    //-----------------model------------------------------------

    private JointAnimationMgr _jointAnimationMgr;

    //------------------------------------
    void Start()
    {
        // A scene object named Character with a player component must exist, or Start throws.
        _player = GameObject.Find("Character").GetComponent<player>();
        _jointAnimationMgr = _player.m_JointAnimationMgr;
        mLeft_Elbow = _jointAnimationMgr.m_leftelbow;
        mRight_Elbow = _jointAnimationMgr.m_rightelbow;
        mLeftArm = _jointAnimationMgr.m_leftArm;
        mRightArm = _jointAnimationMgr.m_rightArm;
        mLeftHand = _jointAnimationMgr.m_lefthand;
        mRightHand = _jointAnimationMgr.m_righthand;
        mRightLeg = _jointAnimationMgr.m_rightLeg;
        mLeftLeg = _jointAnimationMgr.m_leftLeg;
        mRightKnee = _jointAnimationMgr.m_rightknee;
        mLeftknee = _jointAnimationMgr.m_leftknee;
        mHip = _jointAnimationMgr.m_hip;
        mHead = _jointAnimationMgr.m_head;
        mNeck = _jointAnimationMgr.m_neck;

        // Each marker must be present under this object; otherwise GetComponentInChildren returns
        // null and reading transform throws.
        mModelLeftArm = GetComponentInChildren<M_LeftArm>().transform;
        mModelRightArm = GetComponentInChildren<M_RightArm>().transform;
        mModelLeftElbow = GetComponentInChildren<M_LeftElbow>().transform;
        mModelRightElbow = GetComponentInChildren<M_RightElbow>().transform;
        mModelRightHand = GetComponentInChildren<M_RightHand>().transform;
        mModelLeftHand = GetComponentInChildren<M_LeftHand>().transform;
        mModelRightLeg = GetComponentInChildren<M_RightLeg>().transform;
        mModelLeftLeg = GetComponentInChildren<M_LeftLeg>().transform;
        mModelLeftKnee = GetComponentInChildren<M_LeftKnee>().transform;
        mModelRightKnee = GetComponentInChildren<M_RightKnee>().transform;
        mModelHip = GetComponentInChildren<M_Hip>().transform;
        mModelHead = GetComponentInChildren<M_Head>().transform;

    }

    /// <summary>
    /// Runs in step with physics, so the model follows the ragdoll's latest simulated pose.
    /// </summary>
    void FixedUpdate()
    {
        // Only the hip takes both position and rotation; every other model bone is given rotation
        // alone.
        mModelHip.position = mHip.transform.position;
        mModelHip.rotation = mHip.transform.rotation;

        // Upper arms aim from shoulder to elbow.
        mModelLeftArm.rotation = Quaternion.LookRotation(mLeft_Elbow.transform.position - mLeftArm.position, -mNeck.transform.right);
        mModelRightArm.rotation = Quaternion.LookRotation(mRight_Elbow.transform.position - mRightArm.position, mNeck.transform.right);

        // Forearms aim from elbow to hand; the hands below reuse this same direction.
        mModelLeftElbow.rotation = Quaternion.LookRotation(mLeftHand.transform.position - mLeft_Elbow.position, -mNeck.transform.right);
        mModelRightElbow.rotation = Quaternion.LookRotation(mRightHand.transform.position - mRight_Elbow.position, mNeck.transform.right);

        mModelRightHand.rotation = Quaternion.LookRotation(mRightHand.transform.position - mRight_Elbow.position, mNeck.transform.right);
        mModelLeftHand.rotation = Quaternion.LookRotation(mLeftHand.transform.position - mLeft_Elbow.position, -mNeck.transform.right);

        // Legs and knees aim along the negative up axis of their own ragdoll bone, not toward the
        // next joint.
        mModelRightLeg.rotation = Quaternion.LookRotation(-mRightLeg.transform.up, mNeck.transform.right);
        mModelLeftLeg.rotation = Quaternion.LookRotation(-mLeftLeg.transform.up, -mNeck.transform.right);

        mModelRightKnee.rotation = Quaternion.LookRotation(-mRightKnee.transform.up, mNeck.transform.right);
        mModelLeftKnee.rotation = Quaternion.LookRotation(-mLeftknee.transform.up, -mNeck.transform.right);

    }



}
