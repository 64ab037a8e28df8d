/*
 * A particle bullet that attaches to the owner's current hot weapon outlet and damages players its
 * particles touch. Update adds elapsed time to TakeDamage. A particle collision with a
 * Rigidbodys-tagged part is ignored until that total reaches TakeDamageInterval. Otherwise it
 * sends damage and starts a coroutine that resets the timer one frame later, so further hits wait
 * for another full interval.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireBullet_4v4 : BulletBase_4v4
{
    private float TakeDamage;//子弹每次伤害经历时间 
    public float TakeDamageInterval = 0.1f;

    [HideInInspector]
    public ParticleSystem part;
    public List<ParticleCollisionEvent> collisionEvents = new List<ParticleCollisionEvent>();

    public override void Start()
    {
        base.Start();
        part = GetComponent<ParticleSystem>();
        // Starting the timer at the interval lets the very first particle collision deal damage.
        TakeDamage = TakeDamageInterval;

        Player_4v4 player = p4v4ClientRoomMgr.getMe().getPlayer(m_Playerid);
        if (!player)
            return;

        HotWeapon_4v4 weapon = player.m_BehaviorControl.GetCurWeapon() as HotWeapon_4v4;
        if (!weapon)
            return;

        // The bullet is parented to the first outlet of the weapon the owner holds, so the
        // particles follow the muzzle. If the player or a hot weapon isn't found, it stays where
        // it was spawned.
        transform.parent = weapon.m_MissileOuter[0].transform;
        transform.localPosition = Vector3.zero;
        transform.rotation = transform.parent.rotation;
    }

    void Update()
    {
        TakeDamage += Time.deltaTime;
    }

    void OnParticleCollision(GameObject other)
    {
        if (TakeDamage < TakeDamageInterval)
            return;

        if (other.tag == "Rigidbodys")
        {
            Player_4v4 player = other.transform.root.GetComponent<Player_4v4>();

            if (m_Playerid == player.m_playid && !m_IsDamageSelfPlayer)
                return;

            StartCoroutine(Entercooling());

            int index = other.transform.GetComponent<RigidBodyIndexHolder>().Index;

            DamageForce_4v4 damageInfo;
            damageInfo.AttackObjType = E_AttackObjType.e_HotWeapon;
            damageInfo.playerid = m_Playerid;
            damageInfo.weaponType = m_HotWeaponType;
            damageInfo.damage = m_BulletAtk;
            damageInfo.ForceDir = transform.forward;
            damageInfo.index = index;
            damageInfo.ForceSize = m_TakedamageForceSize;

            player.m_healthHandle.PlayerSendTakeDamage(damageInfo, false);
        }
    }

    IEnumerator Entercooling()
    {
        yield return null;
        TakeDamage = 0.0f;
    }
}
