/*
 * Scales a player's movement, stepping and leg-force tuning down to slow it, and can put it back.
 * Start caches the movement, step-change and both legs' animation-info objects from Player_4v4,
 * then calls InitPlayer, so the snapshot of starting values is taken before any slowdown. Slow and
 * Walkfector multiply the live values in place, and ResetPlayer writes the snapshot back.
 */
using UnityEngine;
using DG.Tweening;

public class C_Outcontrol_4v4 : MonoBehaviour {
	[HideInInspector]
	public E_Check m_e_check;
	Rigidbody[] m_rigids;
	C_Movement_4v4 m_c_movement;
	StepChangeControl_4v4 m_stepControl;
	JointAnimationsInfo m_jointAnimationInfo_left;
	JointAnimationsInfo m_jointAnimationInfo_right;
	JointAnimationMgr_4v4 m_jointAnimation;
	Player_4v4 m_player;
	float m_initial_HorizonralexternalForce;
	float m_initial_vertiaclexternalForce;
	float initial_switchTime;
	float initial_LegAngle;
	float initial_backForceMultiplier;
	float initial_forwardForceMultiplier;
	float initial_jumpForce;

	float inertiaTimer;
	float inertiaTime = 2f;

	void Start () {
		m_player = GetComponent<Player_4v4> ();
		m_jointAnimation = m_player.m_JointAnimationMgr;
		m_c_movement = m_player.m_Movement;
		m_stepControl = m_player.m_StepChangeControl;
		m_jointAnimationInfo_left = m_jointAnimation.m_leftLeg.GetComponent<C_JointAnimation_4v4> ().animatioinInfo;
		m_jointAnimationInfo_right = m_jointAnimation.m_rightLeg.GetComponent<C_JointAnimation_4v4> ().animatioinInfo;
		m_rigids = m_jointAnimation.m_rigids;
		m_e_check = E_Check.e_yes;
		InitPlayer ();
	}

	//减速
	public void Slow(){
		m_c_movement.m_HorizonralexternalForce *= 0.1f;
		m_c_movement.m_jumpForce *= 0.2f;
		m_stepControl.m_switchTime *= 1f;
		m_stepControl.m_LegAngle *= 0.5f;
		m_jointAnimationInfo_left.backForceMultiplier *= 0.2f;
		m_jointAnimationInfo_left.forwardForceMultiplier *= 0.2f;
		m_jointAnimationInfo_right.backForceMultiplier *= 0.15f;
		m_jointAnimationInfo_right.forwardForceMultiplier *= 0.15f;
	}

	//记录初始参数
	public void InitPlayer(){
		m_initial_HorizonralexternalForce = m_c_movement.m_HorizonralexternalForce;
		m_initial_vertiaclexternalForce = m_c_movement.m_VerticalexternalForce;
		initial_jumpForce = m_c_movement.m_jumpForce;
		initial_switchTime = m_stepControl.m_switchTime;
		initial_LegAngle = m_stepControl.m_LegAngle;
		initial_backForceMultiplier = m_jointAnimationInfo_left.backForceMultiplier;
		initial_forwardForceMultiplier = m_jointAnimationInfo_left.forwardForceMultiplier;
	}
	//重置减速
	public void ResetPlayer(){
		m_c_movement.m_HorizonralexternalForce = m_initial_HorizonralexternalForce;
		m_c_movement.m_VerticalexternalForce = m_initial_vertiaclexternalForce;
		m_c_movement.m_jumpForce = initial_jumpForce;
		m_stepControl.m_switchTime = initial_switchTime;
		m_stepControl.m_LegAngle = initial_LegAngle;
		m_jointAnimationInfo_left.backForceMultiplier = initial_backForceMultiplier;
		m_jointAnimationInfo_left.forwardForceMultiplier = initial_forwardForceMultiplier;
		m_jointAnimationInfo_right.backForceMultiplier = initial_backForceMultiplier;
		m_jointAnimationInfo_right.forwardForceMultiplier = initial_forwardForceMultiplier;
	}

	//走
	public void Walkfector(){
		if (m_e_check == E_Check.e_no) {
			return;
		}
		m_e_check = E_Check.e_no;
		m_stepControl.m_switchTime *= 1f;
		m_stepControl.m_LegAngle *= 0.5f;
		m_jointAnimationInfo_left.backForceMultiplier *= 0.2f;
		m_jointAnimationInfo_left.forwardForceMultiplier *= 0.2f;
		m_jointAnimationInfo_right.backForceMultiplier *= 0.15f;
		m_jointAnimationInfo_right.forwardForceMultiplier *= 0.15f;
	}

}
