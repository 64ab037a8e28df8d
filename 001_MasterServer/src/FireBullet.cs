/*
 * A flame particle emitter that deals damage through particle collisions, at most once per
 * TakeDamageInterval. Start finds the owner by m_Playerid and reparents the emitter to the first
 * m_MissileOuter of the held HotWeapon. Update accumulates time. Each damaging hit starts
 * Entercooling, which resets the timer one frame later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireBullet : BulletBase
{
    public ParticleSystem part;
    public List<ParticleCollisionEvent> collisionEvents = new List<ParticleCollisionEvent>();
    public float TakeDamageInterval = 0.1f;
    private float TakeDamage;

    public override void Start()
    {
        base.Start();
        part = GetComponent<ParticleSystem>();
        TakeDamage = TakeDamageInterval;

        player _player = Singleton<pClientRoomMgr>.getMe().getPlayer(m_Playerid);
        if (!_player)
            return;
        HotWeapon m_HostWeapon = (HotWeapon)_player.m_BehaviorControl.m_weapon;
        if (!m_HostWeapon)
            return;

        transform.parent = m_HostWeapon.m_MissileOuter[0].transform;
        transform.localPosition = Vector3.zero;
        transform.rotation = transform.parent.rotation;
    }
    void Update()
    {
        TakeDamage += Time.deltaTime;
    }

    void OnParticleCollision(GameObject other)
    {
        // Particle hits are ignored until the timer reaches the interval. Because the reset waits
        // one frame, several hits in the same frame can each deal damage.
        if (TakeDamage < TakeDamageInterval) return;
        if (other.tag == "Rigidbodys")
        {
            player _player = other.transform.root.GetComponent<player>();
            //在服务器端，人打着机器人，这个时候还会减自身血量
            //两个客户端，本地分支2个玩家，在服务器端其中一个播放的字节发到另外1个客户端
            //会检测到攻击自己的游戏对象
            if (m_Playerid == _player.m_playid && !m_IsDamageSelfPlayer)
            {
                return;
            }
            StartCoroutine(Entercooling());
            int Index = other.transform.GetComponent<RigidBodyIndexHolder>().Index;
            _player.m_healthHandle.PlayerSendTakeDamage(m_BulletAtk, gameObject, transform.forward, Index, m_TakedamageForceSize, false);



        }
        BossBase Boss = other.GetComponent<BossBase>();
        // Bosses take damage here only when running as the server, unlike players and ObjectHealth
        // objects.
        if (Boss != null && CommonConstants.isServer)
        {
            StartCoroutine(Entercooling());
            Boss.ReduceHp(m_BulletAtk);
        }
        ObjectHealth _ObjectHealth = other.GetComponent<ObjectHealth>();
        if (_ObjectHealth != null)
        {
            StartCoroutine(Entercooling());
            _ObjectHealth.ReduceHp(m_BulletAtk);
        }
    }


    IEnumerator Entercooling()
    {
        yield return null;
        TakeDamage = 0;
    }
}
