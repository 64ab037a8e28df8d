/*
 * When the sword touches a ragdoll body tagged "Rigidbodys" under another root, it deals one hit
 * of cold damage taken from the wielder's PlayerAttack values. It then clears
 * m_CanMakeDamageNoWeapon, so no further hits land until something sets that flag again.
 */
using UnityEngine;

public class SwordCollider : MonoBehaviour
{
    public Sword sword;

    public void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag != "Rigidbodys")
            return;

        if (sword.m_IsPlayerHand == false)
            return;

        if (transform.parent == null)
            return;
                
        if (collision.transform.root == transform.parent.root)
            return;

        sword.m_player = sword.m_behaviorControl.m_player;

        if (sword.m_player == null)
        {
            return;
        }
        if (sword.m_player.m_PlayerAttack == null)
        {
            return;
        }
        if (!sword.m_player.m_PlayerAttack.m_CanMakeDamageNoWeapon)
            return;

        player hitPlayer = collision.transform.root.GetComponent<player>();

        if (hitPlayer == sword.m_player && sword.m_IsHurtSelf == false)
            return;

        // The hit body must carry RigidBodyIndexHolder, and the push direction is the wielder's
        // aim forward rather than the contact normal.
        int boneIndex = collision.transform.GetComponent<RigidBodyIndexHolder>().Index;

        Vector3 direction = sword.m_player.m_AimBase.forward;

        hitPlayer.m_healthHandle.PlayerSendTakeDamage(sword.m_player.m_PlayerAttack.m_coldattckforce, this.gameObject, direction, boneIndex, sword.m_TakedamageForceSize, true);

        sword.m_player.m_PlayerAttack.m_CanMakeDamageNoWeapon = false;
    }
}
