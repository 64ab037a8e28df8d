/*
 * Damages other players on trigger contact at most about once per TakeDamageInterval. Enter, stay
 * and exit share the same checks: only colliders tagged Rigidbodys on a different root player
 * count, and each hit sends a plain damage message credited to the owning player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SwordAI_Attack_4v4 : MonoBehaviour {

    private Player_4v4 m_player;

    public float TakeDamageInterval = 1f;
    private float TakeDamageCount;

    public int TakeDamageSize = 1;

    void Start ()
    {
        // Starting at the full interval lets the first contact hit immediately.
        TakeDamageCount = TakeDamageInterval;
        m_player = transform.root.GetComponent<Player_4v4>();
    }
	
	void Update ()
    {
        // Unscaled time keeps the cooldown running when Time.timeScale changes, including zero.
        TakeDamageCount += Time.unscaledDeltaTime;
	}


    private void OnTriggerEnter(Collider collider)
    {
        if (collider.tag != "Rigidbodys")
            return;

        // All three callbacks check this one counter, so entering, staying and leaving share a
        // single cooldown.
        if (TakeDamageCount < TakeDamageInterval)
            return;

        Player_4v4 player = collider.transform.root.GetComponent<Player_4v4>();

        if (!player)
            return;

        // Skips the sword owner's own body parts.
        if (player == m_player)
            return;

        // The reset waits a frame, so other trigger callbacks handled before then still see the
        // old count and can also deal damage.
        StartCoroutine(Entercooling());

        int index = collider.transform.GetComponent<RigidBodyIndexHolder>().Index;

        DamageForce_4v4 damageforce;
        damageforce.AttackObjType = E_AttackObjType.e_player;
        // Credited to the owner found from this object's root at Start.
        damageforce.playerid = m_player.m_playid;
        damageforce.weaponType = E_WeaponType.None;
        damageforce.damage = TakeDamageSize;
        damageforce.ForceDir = Vector3.zero;
        damageforce.index = index;
        damageforce.ForceSize = 0;
        // Damage is TakeDamageSize with no weapon type and no knockback force.
        player.m_healthHandle.PlayerSendTakeDamage(damageforce, false);
    }
    private void OnTriggerStay(Collider collider)
    {
        if (collider.tag != "Rigidbodys")
            return;

        if (TakeDamageCount < TakeDamageInterval)
            return;

        Player_4v4 player = collider.transform.root.GetComponent<Player_4v4>();

        if (!player)
            return;

        if (player == m_player)
            return;

        StartCoroutine(Entercooling());

        int index = collider.transform.GetComponent<RigidBodyIndexHolder>().Index;

        DamageForce_4v4 damageforce;
        damageforce.AttackObjType = E_AttackObjType.e_player;
        damageforce.playerid = m_player.m_playid;
        damageforce.weaponType = E_WeaponType.None;
        damageforce.damage = TakeDamageSize;
        damageforce.ForceDir = Vector3.zero;
        damageforce.index = index;
        damageforce.ForceSize = 0;
        player.m_healthHandle.PlayerSendTakeDamage(damageforce, false);
    }

    private void OnTriggerExit(Collider collider)
    {
        if (collider.tag != "Rigidbodys")
            return;

        if (TakeDamageCount < TakeDamageInterval)
            return;

        Player_4v4 player = collider.transform.root.GetComponent<Player_4v4>();

        if (!player)
            return;

        if (player == m_player)
            return;

        StartCoroutine(Entercooling());
        int index = collider.transform.GetComponent<RigidBodyIndexHolder>().Index;

        DamageForce_4v4 damageforce;
        damageforce.AttackObjType = E_AttackObjType.e_player;
        damageforce.playerid = m_player.m_playid;
        damageforce.weaponType = E_WeaponType.None;
        damageforce.damage = TakeDamageSize;
        damageforce.ForceDir = Vector3.zero;
        damageforce.index = index;
        damageforce.ForceSize = 0;
        player.m_healthHandle.PlayerSendTakeDamage(damageforce, false);
    }

    /// <summary>
    /// Yields one frame before zeroing the counter; Update then counts up from zero again.
    /// </summary>
    private IEnumerator Entercooling()
    {
        yield return null;
        TakeDamageCount = 0f;
    }

}
