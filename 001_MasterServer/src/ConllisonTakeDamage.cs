/*
 * Deals damage when one of a player's limbs collides with something. Limb marker components on the
 * same object choose the damage amount: hand and elbow use the hand force and knees use the foot
 * force in Hand mode, and SWORD mode uses the cold force. A hit on another player's Rigidbodys
 * part sends damage along the attacker's aim direction and clears m_CanMakeDamageNoWeapon, so one
 * swing lands only once on players. Bosses and ObjectHealth objects are damaged too, with no
 * server check and without clearing that flag.
 */
using System;
using UnityEngine;
public class ConllisonTakeDamage : MonoBehaviour
{
    LeftElbow leftElbow;
    RightElbow rightElbow;
    LeftHand leftHand;
    RightHand rightHand;
    LeftKnee leftKnee;
    RightKnee rightKnee;
    [HideInInspector]
    public player m_player;
    public float m_TakeDamageForceSize = 10;
    void Start()
    {
        m_player = transform.root.GetComponent<player>();
        leftElbow = transform.GetComponent<LeftElbow>();
        rightElbow = transform.GetComponent<RightElbow>();
        leftHand = transform.GetComponent<LeftHand>();
        rightHand = transform.GetComponent<RightHand>();
        leftKnee = transform.GetComponent<LeftKnee>();
        rightKnee = transform.GetComponent<RightKnee>();
    }

    void OnCollisionEnter(Collision collision)
    {
        // A limb with no parent cannot be matched to its owner, so it deals no damage.
        if (transform.parent == null)
        {
            return;
        }
        //碰撞到的玩家是自己
        if (collision.transform.root == transform.parent.root)
        {
            return;
        }
        if (m_player == null)
        {
            return;
        }

        if (m_player.m_PlayerAttack == null)
        {
            return;
        }

        if (!m_player.m_PlayerAttack.m_CanMakeDamageNoWeapon)
        {
            return;
        }

        if (m_player.m_BehaviorControl == null)
            return;
        // Stays 0 in any other fight mode, or in Hand mode on an object without limb markers, and
        // a zero-damage hit is still sent.
        int num = 0;
        // Example: an elbow in Hand mode with m_HandattackForce 5 deals 5; a knee deals
        // m_FootattackForce instead.
        if (m_player.m_BehaviorControl.mfight == Fight.Hand && (leftElbow || rightElbow || leftHand || rightHand))
        {
            num = m_player.m_PlayerAttack.m_HandattackForce;
        }
        else if (m_player.m_BehaviorControl.mfight == Fight.Hand && (leftKnee || rightKnee))
        {
            num = m_player.m_PlayerAttack.m_FootattackForce;
        }
        else if (m_player.m_BehaviorControl.mfight == Fight.SWORD)
        {
            num = m_player.m_PlayerAttack.m_coldattckforce;
        }
            if (collision.collider.tag == "Rigidbodys")
        {
            player p = collision.transform.root.GetComponent<player>();

            int index = collision.transform.GetComponent<RigidBodyIndexHolder>().Index;

            // Pushes the victim along the attacker's aim direction, with force
            // m_TakeDamageForceSize.
            Vector3 f = m_player.m_AimBase.forward;
            p.m_healthHandle.PlayerSendTakeDamage(num, this.gameObject, f, index, m_TakeDamageForceSize,true);

            // Clearing the flag stops other limbs from hitting a player again until the attack
            // code sets it once more.
            m_player.m_PlayerAttack.m_CanMakeDamageNoWeapon = false;
        }
        BossBase bossbase = collision.transform.GetComponent<BossBase>();
        if (bossbase)
        {
            bossbase.ReduceHp(num);
        }
        ObjectHealth objhealh = collision.transform.GetComponent<ObjectHealth>();
        if (objhealh)
        {
            objhealh.ReduceHp(num);
        }
    }
}
