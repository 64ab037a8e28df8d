/*
 * Delayed laser-strike bullet. After m_starttime it plays its particle system up to three times,
 * once per m_Interval. In each cycle the box trigger is enabled once the particles pass 0.5 s,
 * with camera shake and sound at that moment, and it stays on until the cycle ends. Triggers
 * damage players, bosses (server only) and ObjectHealth objects, gated by TakeDamageInterval. The
 * object is destroyed after m_Lifetime.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class space_basedLaser : BulletBase
{

    public ParticleSystem m_particleSystem;
    public float m_starttime = 1f;
    public float m_Interval = 1f;
    private BoxCollider m_BOXCollider;
    private float TakeDamageInterval = 0.1f;
    private float TakeDamage;

    /// <summary>
    /// 音效
    /// </summary>
    SoundEffet m_soundEffet;

    public override void Start()
    {
        Destroy(gameObject, m_Lifetime);
        m_BOXCollider = GetComponent<BoxCollider>();
        m_BOXCollider.enabled = false;
        m_particleSystem.Stop();
        StartCoroutine(Animation());
        m_soundEffet = GetComponent<SoundEffet>();
    }

    void Update()
    {
        TakeDamage += Time.deltaTime;
    }

    IEnumerator Animation()
    {
        int i = 0;
        float time = 0;
        bool isboom = false;

        while (time < m_starttime)
        {
            time += Time.deltaTime;
            yield return null;
        }
        // Starting at m_Interval makes the first loop pass play immediately.
        time = m_Interval + 0;
        while (true)
        {
            time += Time.deltaTime;
            if (time >= m_Interval)
            {
                m_BOXCollider.enabled = false;
                isboom = false;
                // After the third play, the next interval end disables the collider and ends the
                // coroutine. For example, m_starttime 1 and m_Interval 1 give plays at about 1, 2
                // and 3 s and finish at about 4 s.
                if (i >= 3)
                {
                    yield break;
                }
            }
            else if (m_particleSystem.time > .5f && isboom == false)
            {
                // isboom makes the hit, shake and sound happen once per cycle, timed by the
                // particle playback clock.
                isboom = true;
                m_BOXCollider.enabled = true;
                Singleton<CameraAI>.getMe().m_CameraStateMgr.ChangeState(CameraShakeState.e_Shake, Vector3.up, 0.5f, .3f);
                m_soundEffet.PlaySound();
            }

            if (time >= m_Interval && (i < 3))
            {
                m_particleSystem.Play();
                i++;
                time = 0;
            }
            yield return null;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (TakeDamage < TakeDamageInterval)
        {
            return;
        }

        //玩家
        if (other.tag == "Rigidbodys")
        {
            player enemy = other.transform.root.GetComponent<player>();

            StartCoroutine(Entercooling());

            int clipindex = other.transform.GetComponent<RigidBodyIndexHolder>().Index; ;

            // The knockback direction is the victim's own facing, not the laser's.
            Face m_forward = enemy.m_Movement.m_face;

            Vector3 m_dir;
            if (m_forward == Face.e_Right)
            {
                m_dir = Vector3.right;
            }
            else
            {
                m_dir = Vector3.left;
            }

            //掉血
            enemy.m_healthHandle.PlayerSendTakeDamage(m_BulletAtk,
                 gameObject, m_dir, clipindex,
                0, false);

        }

        //BOSS
        BossBase bb = other.GetComponent<BossBase>();
        // Bosses take damage here only on the server; players and ObjectHealth objects have no
        // such check.
        if (bb != null && CommonConstants.isServer)
        {
            StartCoroutine(Entercooling());
            bb.ReduceHp(m_BulletAtk);
        }
        //一般物体
        ObjectHealth mu = other.GetComponent<ObjectHealth>();
        if (mu != null)
        {
            StartCoroutine(Entercooling());
            mu.ReduceHp(m_BulletAtk);
        }
    }

    /// <summary>
    /// Waiting one frame before zeroing lets other trigger entries in the same step still deal
    /// damage.
    /// </summary>
    IEnumerator Entercooling()
    {
        yield return null;
        TakeDamage = 0;
    }
}
