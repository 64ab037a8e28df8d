/*
 * Sends out a widening sonic wave that is pushed once along its direction and always faces its
 * velocity. Every rigidbody inside its trigger is pushed forward continuously. Players, bosses and
 * destructible objects take damage whenever a shared timer has reached TakeDamageInterval, and any
 * damage resets that timer one frame later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class SonicBullet : BulletBase
{
    public float TakeDamageInterval=0.1f;//掉血间隔
    private float TakeDamage;
    public float m_AddForce = 10f;
    private float m_addsizecount;
    public override void Start()
    {
        base.Start();
        // The timer starts full, so the first target touched is damaged at once.
        TakeDamage= TakeDamageInterval;
        Fly();
    }
    //直线子弹飞行
    public override void Fly()
    {
        m_rigid.AddForce(m_direction * m_Speed);
    }

    private void Update()
    {
        TakeDamage += Time.deltaTime;
        transform.forward = m_rigid.velocity.normalized;
        
        // The wave grows by 0.2 in y and z each frame for its first 4 seconds. At 60 fps that is
        // about 240 frames, or about 48 units of growth.
        if (m_addsizecount < 4)
        {
            m_addsizecount += Time.deltaTime;
            transform.localScale += new Vector3(0, 0.2f, 0.2f);
        }

    }

    IEnumerator Entercooling()
    {
        yield return null;
        // The reset waits one frame, so every collider reporting a stay before then still passes
        // the interval check and takes damage.
        TakeDamage = 0;
    }

    private void OnTriggerStay(Collider other)
    {
        // The push uses acceleration mode, so it ignores mass and is applied on every stay, before
        // the damage timer is checked.
        Rigidbody rigid=other.GetComponent<Rigidbody>();
        if (rigid)
        {
            rigid.AddForce(transform.forward* m_AddForce, ForceMode.Acceleration);
        }

        if (TakeDamage < TakeDamageInterval)
        {
            return;
        }
        if (other.tag == "Rigidbodys")
        {
            player player = other.transform.root.GetComponent<player>();
            if (m_Playerid == player.m_playid && !m_IsDamageSelfPlayer)
            {
                return;
            }
            StartCoroutine(Entercooling());
            int index = other.transform.GetComponent<RigidBodyIndexHolder>().Index;
            player.m_healthHandle.PlayerSendTakeDamage(m_BulletAtk, gameObject,transform.forward, index, m_TakedamageForceSize,false);
        }

        //关于射击BOSS-------------------------
        BossBase bossCom = other.GetComponent<BossBase>();
        // Boss damage is applied only on the server. Player and object damage have no such check
        // here.
        if (bossCom && CommonConstants.isServer==true)
        {
            StartCoroutine(Entercooling());
            bossCom.ReduceHp(m_BulletAtk);
        }

        //关于射击可破坏物体------------------
        ObjectHealth ohCom = other.GetComponent<ObjectHealth>();
        if (ohCom )
        {
            StartCoroutine(Entercooling());
            ohCom.ReduceHp(m_BulletAtk);
        }
       
    }

}
