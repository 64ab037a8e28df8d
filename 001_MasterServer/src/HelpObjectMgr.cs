/*
 * Keeps six helper transforms on the player's children on top of the arm, elbow and hand
 * rigidbodies, and turns each helper along its limb segment every frame. Start reads the
 * rigidbodies from the player's JointAnimationMgr, finds each helper through its component type
 * (Arm_L, Elbow_R and so on), and sets each helper to the rotation of the balance target. The
 * player component and its m_JointAnimationMgr and m_BalanceRotation must therefore already exist
 * when Start runs. Update first copies the positions and then sets the rotations.
 */
using UnityEngine;

public class HelpObjectMgr : MonoBehaviour 
{

    private player _player;
    
    private Rigidbody mLeft_Elbow,mRight_Elbow,mLeftArm,mRightArm;
    private Rigidbody mLeftHand, mRightHand, mNeck, mRightLeg, mLeftLeg, mRightKnee, mLeftknee;
    private Transform mHelpLeftArm, mHelpRightArm,mHelpLeftElbow,mHelpRightElbow,mHelpRightHand,mHelpLeftHand,mHelpRightLeg,mHelpLeftLeg,
        mHelpLeftKnee, mHelpRightKnee, mTargetRotation;
    private JointAnimationMgr _jointAnimationMgr;

    private BalanceRotation mBalanceRotation;

    private C_Movement mC_Movement;

	void Start () 
    {
        _player = GetComponent<player>();
      
        _jointAnimationMgr = _player.m_JointAnimationMgr;
        mC_Movement = _player.m_Movement;

        mBalanceRotation = _player.m_BalanceRotation;

        //打包刚体
        mLeftArm = _jointAnimationMgr.m_leftArm;
        mRightArm = _jointAnimationMgr.m_rightArm;
        mLeft_Elbow = _jointAnimationMgr.m_leftelbow;
        mRight_Elbow = _jointAnimationMgr.m_rightelbow;
        mLeftHand = _jointAnimationMgr.m_lefthand;
        mRightHand = _jointAnimationMgr.m_righthand;
       
        mNeck = _jointAnimationMgr.m_neck;
        //放置辅助刚体
      

        mHelpLeftArm = GetComponentInChildren<Arm_L>().transform;
        mHelpRightArm = GetComponentInChildren<Arm_R>().transform;
        mHelpLeftElbow = GetComponentInChildren<Elbow_L>().transform;
        mHelpRightElbow = GetComponentInChildren<Elbow_R>().transform;
        mHelpRightHand = GetComponentInChildren<Hand_R>().transform;
        mHelpLeftHand = GetComponentInChildren<Hand_L>().transform;
        

        
        //设置辅助刚体，初始化方向数据
        mTargetRotation = mBalanceRotation.mTarget;
        // These rotations only last until the first Update, which replaces every helper's
        // rotation.
        mHelpLeftArm.rotation = mTargetRotation.rotation;
        mHelpRightArm.rotation = mTargetRotation.rotation;
        mHelpLeftElbow.rotation = mTargetRotation.rotation;
        mHelpRightElbow.rotation = mTargetRotation.rotation;
        mHelpRightHand.rotation = mTargetRotation.rotation;
        mHelpLeftHand.rotation = mTargetRotation.rotation;
        
       

        
	}
	
	void Update ()
    {
        // Positions are copied before the rotations are set, so each helper sits on its joint in
        // the same frame that it is aimed.
        mHelpLeftArm.position = mLeftArm.transform.position;
        mHelpRightArm.position = mRightArm.transform.position;
        mHelpLeftElbow.position = mLeft_Elbow.transform.position;
        mHelpRightElbow.position = mRight_Elbow.transform.position;
        mHelpRightHand.position = mRightHand.transform.position;
        mHelpLeftHand.position = mLeftHand.transform.position;


        // The forward axis points from the joint to the next joint down the arm. The up axis is
        // the neck's right axis, negated for the left side, so the two arms roll as mirror images.
        mHelpLeftArm.rotation = Quaternion.LookRotation(mLeft_Elbow.transform.position - mLeftArm.position, -mNeck.transform.right);
        mHelpRightArm.rotation = Quaternion.LookRotation(mRight_Elbow.transform.position - mRightArm.position, mNeck.transform.right);
        mHelpLeftElbow.rotation = Quaternion.LookRotation(mLeftHand.transform.position - mLeft_Elbow.position, -mNeck.transform.right);
        mHelpRightElbow.rotation = Quaternion.LookRotation(mRightHand.transform.position - mRight_Elbow.position, mNeck.transform.right);
        // The hands have no further joint here, so each hand helper reuses its elbow-to-hand
        // direction and matches its elbow helper.
        mHelpRightHand.rotation = Quaternion.LookRotation(mRightHand.transform.position - mRight_Elbow.position, mNeck.transform.right);
        mHelpLeftHand.rotation = Quaternion.LookRotation(mLeftHand.transform.position - mLeft_Elbow.position, -mNeck.transform.right);
	}
}
