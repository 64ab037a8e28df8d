/*
 * Fires a missile that faces its velocity and accelerates in the XY plane. It damages players
 * only, once per continuous contact, by tracking which child colliders of each character are
 * touching it.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpringMissile : BulletBase
{
    public float m_FirstVelocity = 200f;//初速度
    /// <summary>
    /// Maps a character's root transform to its touching child colliders. The key is removed when
    /// the list empties, which re-enables damage for that character.
    /// </summary>
    public Dictionary<Transform, List<Transform>> m_colliderDIC = new Dictionary<Transform, List<Transform>>();

    // Start is called before the first frame update
    public override void Start()
    {
        base.Start();
        m_rigid.velocity = transform.forward * m_FirstVelocity;
    }
    public void FixedUpdate()
    {
        Fly();
    }

    public override void Fly()
    {
        if (m_rigid.velocity != Vector3.zero)
        {
            transform.forward = m_rigid.velocity.normalized;
        }
        // Reassigning the velocity every step replaces any speed physics gave after a bounce, but
        // keeps the new direction.
        m_rigid.velocity = new Vector3(transform.forward.x * m_Speed * Time.fixedDeltaTime, transform.forward.y * m_Speed * Time.fixedDeltaTime, 0);
        if (m_Speed < m_SpeedMax)
        {

            m_Speed += m_SpeedMult * Time.fixedDeltaTime;
        }

    }

    public override void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.CompareTag("Rigidbodys"))
        {
            // A further part of an already-touching character is only recorded and deals no
            // damage.
            if (m_colliderDIC.ContainsKey(collision.transform.root))
            {
                m_colliderDIC[collision.transform.root].Add(collision.transform);
                return;
            }
            else
            {
                List<Transform> tempList = new List<Transform>();
                tempList.Add(collision.transform);
                m_colliderDIC.Add(collision.transform.root, tempList);
                player player = collision.transform.root.GetComponent<player>();
                // The owner's root is still recorded, so its parts are tracked even when
                // self-damage is off.
                if (m_Playerid == player.m_playid && !m_IsDamageSelfPlayer)
                {
                    return;
                }
                int index = collision.transform.GetComponent<RigidBodyIndexHolder>().Index;
                player.m_healthHandle.PlayerSendTakeDamage(m_BulletAtk, gameObject, transform.forward, index, m_TakedamageForceSize,true);
            }

        }
    }

    private void OnCollisionExit(Collision collision)
    {
        if (collision.collider.CompareTag("Rigidbodys"))
        {
            // The exit looks up the root directly, so the root's key must have been added by an
            // earlier OnCollisionEnter.
            m_colliderDIC[collision.transform.root].Remove(collision.transform);
            if (m_colliderDIC[collision.transform.root].Count == 0)
            {
                m_colliderDIC.Remove(collision.transform.root);
            }
        }
    }
}
