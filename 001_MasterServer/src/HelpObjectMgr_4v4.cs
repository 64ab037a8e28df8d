/*
 * Keeps six helper transforms, an upper arm, elbow and hand on each side, lined up with the
 * ragdoll's arm rigidbodies. Start takes the rigidbodies from JointAnimationMgr_4v4, finds the
 * helpers through child components, and gives every helper the balance target's rotation. Each
 * Update then moves each helper onto its rigidbody and turns it to point down the bone toward the
 * next joint.
 */
using UnityEngine;


//参考的帮助类，具体作用是减轻waist脱离重心导致剧烈晃动后，其他关节乱掉了
public class HelpObjectMgr_4v4 : MonoBehaviour
{
	Player_4v4 _player;
	JointAnimationMgr_4v4 _jointAnimationMgr;
	BalanceRotation_4v4 mBalanceRotation;
	C_Movement_4v4 mC_Movement;

	private Rigidbody mLeft_Elbow;
	private Rigidbody mRight_Elbow;
	private Rigidbody mLeftArm;
	private Rigidbody mRightArm;
	private Rigidbody mLeftHand;
	private Rigidbody mRightHand;
	private Rigidbody mNeck;
	private Rigidbody mRightLeg;
	private Rigidbody mLeftLeg;
	private Rigidbody mRightKnee;
	private Rigidbody mLeftknee;

	Transform mHelpLeftArm;
	Transform mHelpRightArm;
	Transform mHelpLeftElbow;
	Transform mHelpRightElbow;
	Transform mHelpRightHand;
	Transform mHelpLeftHand;
	Transform mHelpRightLeg;
	Transform mHelpLeftLeg;
	Transform mHelpLeftKnee;
	Transform mHelpRightKnee;

	/// <summary>
	/// The balance target's transform, which is read only in Start.
	/// </summary>
	Transform mTargetRotation;

	// Use this for initialization
	void Start ()
	{
		_player = GetComponent<Player_4v4> ();
		_jointAnimationMgr = _player.m_JointAnimationMgr;
		mC_Movement = _player.m_Movement;
		mBalanceRotation = _player.m_BalanceRotation;

		mLeftArm = _jointAnimationMgr.m_leftArm;
		mRightArm = _jointAnimationMgr.m_rightArm;
		mLeft_Elbow = _jointAnimationMgr.m_leftelbow;
		mRight_Elbow = _jointAnimationMgr.m_rightelbow;
		mLeftHand = _jointAnimationMgr.m_lefthand;
		mRightHand = _jointAnimationMgr.m_righthand;
		mNeck = _jointAnimationMgr.m_neck;


		// Each lookup expects one such component among the children; if one is missing, the
		// .transform access throws.
		mHelpLeftArm = GetComponentInChildren<Arm_L> ().transform;
		mHelpRightArm = GetComponentInChildren<Arm_R> ().transform;
		mHelpLeftElbow = GetComponentInChildren<Elbow_L> ().transform;
		mHelpRightElbow = GetComponentInChildren<Elbow_R> ().transform;
		mHelpRightHand = GetComponentInChildren<Hand_R> ().transform;
		mHelpLeftHand = GetComponentInChildren<Hand_L> ().transform;


		mTargetRotation = mBalanceRotation.mTarget;

		mHelpLeftArm.rotation = mTargetRotation.rotation;;
		mHelpRightArm.rotation = mTargetRotation.rotation;;
		mHelpLeftElbow.rotation = mTargetRotation.rotation;;
		mHelpRightElbow.rotation = mTargetRotation.rotation;;
		mHelpRightHand.rotation = mTargetRotation.rotation;;
		mHelpLeftHand.rotation = mTargetRotation.rotation;;
	}

	void Update ()
	{
		mHelpLeftArm.position = mLeftArm.transform.position;
		mHelpRightArm.position = mRightArm.transform.position;
		mHelpLeftElbow.position = mLeft_Elbow.transform.position;
		mHelpRightElbow.position = mRight_Elbow.transform.position;
		mHelpRightHand.position = mRightHand.transform.position;
		mHelpLeftHand.position = mLeftHand.transform.position;

		// Forward is the vector from this joint to the next (arm to elbow, elbow to hand), and up
		// is the neck's right axis, negated on the left side.
		mHelpLeftArm.rotation = Quaternion.LookRotation (mLeft_Elbow.transform.position - mLeftArm.position,-mNeck.transform.right);
		mHelpRightArm.rotation = Quaternion.LookRotation (mRight_Elbow.transform.position - mRightArm.position,mNeck.transform.right);
		mHelpLeftElbow.rotation = Quaternion.LookRotation (mLeftHand.transform.position - mLeft_Elbow.position,-mNeck.transform.right);
		mHelpRightElbow.rotation = Quaternion.LookRotation (mRightHand.transform.position - mRight_Elbow.position,mNeck.transform.right);
		// The hands reuse the elbow-to-hand direction, so each hand helper points the same way as
		// its elbow helper.
		mHelpRightHand.rotation = Quaternion.LookRotation (mRightHand.transform.position - mRight_Elbow.position,mNeck.transform.right);
		mHelpLeftHand.rotation = Quaternion.LookRotation (mLeftHand.transform.position - mLeft_Elbow.position,-mNeck.transform.right);
	}
}
