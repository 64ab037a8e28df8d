/*
 * Turns a body-part collision into a damage request against another player. When this part hits a
 * collider tagged Rigidbodys on a different root while the owning player's m_CanMakeDamageNoWeapon
 * flag is set, it picks a damage value. It packs that value, the aim direction and the struck
 * rigidbody's index into a DamageForce_4v4 and hands it to the victim's HealthHandle_4v4. It then
 * clears the flag, so one attack lands at most one hit.
 */
using System;
using UnityEngine;

//处理碰撞并计算受伤
public class ConllisonTakeDamage_4v4 : MonoBehaviour
{
	public Player_4v4 m_player;	//玩家本体
	LeftElbow leftElbow;	//左手肘
	RightElbow rightElbow;	//右手肘
	LeftHand leftHand;	//左手
	RightHand rightHand;	//右手
	LeftKnee leftKnee;	//左脚
	RightKnee rightKnee;	//右脚
	public float m_TakeDamageForceSize = 10f;	//受击后力的大小

	void Start ()
	{
		m_player = transform.root.GetComponent<Player_4v4> ();
		leftElbow = transform.GetComponent<LeftElbow> ();
		rightElbow = transform.GetComponent<RightElbow> ();
		leftHand = transform.GetComponent<LeftHand> ();
		rightHand = transform.GetComponent<RightHand> ();
		leftKnee = transform.GetComponent<LeftKnee> ();
		rightKnee = transform.GetComponent<RightKnee> ();
	}

	void OnCollisionEnter (Collision collision)
	{
		if (transform.parent == null) {
			return;
		}
		// Contacts with any part of the same ragdoll are ignored.
		if (collision.transform.root == transform.parent.root) {
			return;
		}
		if (m_player == null) {
			return;
		}
		if (m_player.m_PlayerAttack == null) {
			return;
		}

		if (m_player.m_PlayerAttack.m_CanMakeDamageNoWeapon == false) {
			return;
		}

		if (m_player.m_BehaviorControl == null) {
			return;
		}
		// Elbows and hands use the hand force and knees use the foot force, while SWORD uses the
		// current weapon's force whichever part hit. Damage stays 0 when no case matches, for
		// example a NORMAL fight on a part with none of the six limb components.
		int damage = 0;
		if (m_player.m_BehaviorControl.mfight == Fight.NORMAL && (leftElbow || rightElbow || leftHand || rightHand)) {
			damage = m_player.m_PlayerAttack.m_HandattackForce;
		} else if (m_player.m_BehaviorControl.mfight == Fight.NORMAL && (leftKnee || rightKnee)) {
			damage = m_player.m_PlayerAttack.m_FootattackForce;
		} else if (m_player.m_BehaviorControl.mfight == Fight.SWORD) {
			damage = m_player.m_BehaviorControl.GetCurWeapon ().m_WeaponAtkForce;
		}
		//判断碰撞物体如果是刚体
		if (collision.collider.tag == "Rigidbodys") {
			 Player_4v4 player = collision.transform.root.GetComponent<Player_4v4> ();
			int index = collision.transform.GetComponent<RigidBodyIndexHolder> ().Index;
			Vector3 ForceDir = m_player.m_AimBase.forward;
			DamageForce_4v4 _damageForce = new DamageForce_4v4 ();
			_damageForce.AttackObjType = E_AttackObjType.e_player;
			_damageForce.playerid = m_player.m_playid;
			_damageForce.weaponType = E_WeaponType.None;
			_damageForce.damage = damage;
			_damageForce.ForceDir = ForceDir;
			_damageForce.index = index;
			_damageForce.ForceSize = m_TakeDamageForceSize;
		
			player.m_healthHandle.PlayerSendTakeDamage (_damageForce);
			m_player.m_PlayerAttack.m_CanMakeDamageNoWeapon = false;
		}
	}
}
