/*
 * Deals contact damage from a sword's trigger, with a cooldown. A collider tagged Rigidbodys whose
 * root has a player other than the sword's owner gets PlayerSendTakeDamage with its body-part
 * index. A BossBase is damaged only on the server; an ObjectHealth is damaged anywhere. Enter,
 * Stay and Exit run the same checks, so the cooldown is what limits how often damage lands.
 * TakeDamageCount collects unscaled time, and Entercooling sets it back to zero one frame after a
 * hit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SwordAI_Attack : MonoBehaviour
{

    player m_player;

    /// <summary>
    /// Set equal to the interval at Start, so the first contact can deal damage at once.
    /// </summary>
    float TakeDamageCount;
    public float TakeDamageInterval = 1;
    public int TakeDamageSize = 1;
    void Start()
    {
        TakeDamageCount = TakeDamageInterval;
        m_player = transform.root.GetComponent<player>();
    }

    void Update()
    {
        // Unscaled time keeps the cooldown running when Time.timeScale is slowed or zero.
        TakeDamageCount += Time.unscaledDeltaTime;       
    }
    void OnTriggerEnter(Collider collider)
    {
        // Example: with interval 1 and only 0.4 seconds since the last hit, every contact is
        // ignored.
        if (TakeDamageCount < TakeDamageInterval)
        {
            return;
        }
        if(collider.tag == "Rigidbodys")
        {
            player p = collider.transform.root.GetComponent<player>();
            // Returning here also skips the boss and object checks for this collider.
            if (!p)
            {
                return;
            }
            if(p == m_player)
            {
                return;
            }
            // The reset waits one frame, so other colliders handled in the same step still pass
            // the cooldown check and can be hit too.
            StartCoroutine(Entercooling());
            int index = collider.transform.GetComponent<RigidBodyIndexHolder>().Index;
            // Sends no push direction, zero force and a false final flag, unlike limb hits.
            p.m_healthHandle.PlayerSendTakeDamage(TakeDamageSize, this.gameObject, Vector3.zero, index, 0, false);
        }
        BossBase bossbase = collider.GetComponent<BossBase>();
        // Boss health changes only where CommonConstants.isServer is set.
        if (bossbase && CommonConstants.isServer)
        {
            StartCoroutine(Entercooling());
            bossbase.ReduceHp(TakeDamageSize);
        }
        ObjectHealth objhealh = collider.transform.GetComponent<ObjectHealth>();
        if (objhealh)
        {
            StartCoroutine(Entercooling());
            objhealh.ReduceHp(TakeDamageSize);
        }
    }
    /// <summary>
    /// Runs every physics step while the collider overlaps, so a sword resting inside a target hits
    /// once per interval.
    /// </summary>
    void OnTriggerStay(Collider collider)
    {
        if (TakeDamageCount < TakeDamageInterval)
        {
            return;
        }
        if (collider.tag == "Rigidbodys")
        {
            player p = collider.transform.root.GetComponent<player>();
            if (!p)
            {
                return;
            }
            if (p == m_player)
            {
                return;
            }
            StartCoroutine(Entercooling());
            int index = collider.transform.GetComponent<RigidBodyIndexHolder>().Index;
            p.m_healthHandle.PlayerSendTakeDamage(TakeDamageSize, this.gameObject, Vector3.zero, index, 0, false);
        }
        BossBase bossbase = collider.GetComponent<BossBase>();
        if (bossbase && CommonConstants.isServer)
        {
            StartCoroutine(Entercooling());
            bossbase.ReduceHp(TakeDamageSize);
        }
        ObjectHealth objhealh = collider.transform.GetComponent<ObjectHealth>();
        if (objhealh)
        {
            StartCoroutine(Entercooling());
            objhealh.ReduceHp(TakeDamageSize);
        }
    }
    /// <summary>
    /// Leaving a collider can also deal a hit if the cooldown has run out.
    /// </summary>
    void OnTriggerExit(Collider collider)
    {
        if (TakeDamageCount < TakeDamageInterval)
        {
            return;
        }
        if (collider.tag == "Rigidbodys")
        {
            player p = collider.transform.root.GetComponent<player>();
            if (!p)
            {
                return;
            }
            if (p == m_player)
            {
                return;
            }
            StartCoroutine(Entercooling());
            int index = collider.transform.GetComponent<RigidBodyIndexHolder>().Index;
            p.m_healthHandle.PlayerSendTakeDamage(TakeDamageSize, this.gameObject, Vector3.zero, index, 0, false);
        }
        BossBase bossbase = collider.GetComponent<BossBase>();
        if (bossbase && CommonConstants.isServer)
        {
            StartCoroutine(Entercooling());
            bossbase.ReduceHp(TakeDamageSize);
        }
        ObjectHealth objhealh = collider.transform.GetComponent<ObjectHealth>();
        if (objhealh)
        {
            StartCoroutine(Entercooling());
            objhealh.ReduceHp(TakeDamageSize);
        }
    }
    IEnumerator Entercooling()
    {
        // Waiting one frame before the reset lets the rest of this frame's trigger callbacks
        // finish.
        yield return null;
        TakeDamageCount = 0;
    }
}
