/*
 * A missile that flies along its heading in the XY plane and accelerates toward m_SpeedMax. Every
 * m_ChangedirectionTime + 1 physics steps it adds a random velocity kick bounded by m_Noise.
 * m_colliderDIC tracks, for each player root, which body colliders are touching. Damage is sent
 * only when a player is first touched, not again for each extra body part in contact.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChaosMissile : BulletBase
{
    /// <summary>
    /// The key is the hit collider's root transform and the list holds the touching body-part
    /// transforms. A root is removed once its list is empty, so a later touch counts as a new hit.
    /// </summary>
    public Dictionary<Transform, List<Transform>> m_colliderDIC = new Dictionary<Transform, List<Transform>>();

    private int m_num = 0;
    //指定一个初速度
    public float _FirstVelocity = 200f;
    public int m_ChangedirectionTime = 10;
    public Vector3 m_Noise = new Vector3(20,20,20);
    public override void Start()
    {
        base.Start();
        m_rigid.velocity = transform.forward * _FirstVelocity;
    }

    public void FixedUpdate()
    {
        Fly();
    }

    public override void Fly()
    {
        //重新设置子弹朝向,指向移动方向
        if (m_rigid.velocity != Vector3.zero)
        {
            transform.forward = m_rigid.velocity.normalized;
        }
        m_rigid.velocity = new Vector3(transform.forward.x * m_Speed * Time.fixedDeltaTime, transform.forward.y * m_Speed * Time.fixedDeltaTime, 0f);

        //弯曲方向

        m_num++;
        // m_num counts steps. With the default 10, the kick happens when m_num reaches 11, and
        // then the count restarts from 0.
        if (m_num > m_ChangedirectionTime)
        {
            m_num = 0;
            // The kick may add Z velocity, but the next step's velocity rewrite drops Z again.
            GetComponent<Rigidbody>().velocity += new Vector3(Random.Range(-m_Noise.x, m_Noise.x), Random.Range(-m_Noise.y, m_Noise.y), Random.Range(-m_Noise.z, m_Noise.z));
        }
        //增加速度
        if (m_Speed < m_SpeedMax)
        {
            m_Speed += m_SpeedMult * Time.fixedDeltaTime;
        }
    }

    public override void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.CompareTag("Rigidbodys"))
        {
            if (m_colliderDIC.ContainsKey(collision.transform.root))
            {
                m_colliderDIC[collision.transform.root].Add(collision.transform);
            }
            else
            {
                List<Transform> l = new List<Transform>();
                l.Add(collision.transform);
                m_colliderDIC.Add(collision.transform.root, l);

                player _player = collision.transform.root.GetComponent<player>();
                if (m_Playerid == _player.m_playid && !m_IsDamageSelfPlayer)
                {
                    return;
                }
                int Index = collision.transform.GetComponent<RigidBodyIndexHolder>().Index;
                _player.m_healthHandle.PlayerSendTakeDamage(m_BulletAtk, gameObject, transform.forward, Index, m_TakedamageForceSize, true);
            }
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        if (collision.collider.CompareTag("Rigidbodys"))
        {
            m_colliderDIC[collision.transform.root].Remove(collision.transform);
            if (m_colliderDIC[collision.transform.root].Count == 0)
            {
                m_colliderDIC.Remove(collision.transform.root);
            }
        }
    }
}
