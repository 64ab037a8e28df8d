/*
 * A projectile launched by a single force. It sends damage to a struck player part, then checks
 * DoDamageCheck on the hit object. If that passes, it spawns its impact effect, hands the
 * collision to the effect's IceEffect_4v4 and destroys itself.
 */
using UnityEngine;

public class IceBullet_4v4 : BulletBase_4v4
{
    [HideInInspector]
    public bool canadherency;//是否能粘,已粘住则为ture

    public override void Start()
    {
        base.Start();
        Fly();
    }

    public override void Fly()
    {
        m_rigid.AddForce(m_direction * m_Speed);
    }

    public override void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.CompareTag("Rigidbodys"))
        {
            Player_4v4 player = collision.transform.root.GetComponent<Player_4v4>();
   
            // The owner's own body is skipped unless self damage is enabled. This return also
            // skips the effect and self-destruction.
            if (m_Playerid == player.m_playid && !m_IsDamageSelfPlayer)
                return;

            int index = collision.transform.GetComponent<RigidBodyIndexHolder>().Index;

            DamageForce_4v4 damageInfo;
            damageInfo.AttackObjType = E_AttackObjType.e_Bullet;
            damageInfo.playerid = m_Playerid;
            damageInfo.weaponType = m_HotWeaponType;
            damageInfo.damage = m_BulletAtk;
            damageInfo.ForceDir = transform.forward;
            damageInfo.index = index;
            damageInfo.ForceSize = m_TakedamageForceSize;

            player.m_healthHandle.PlayerSendTakeDamage(damageInfo, true);
        }

        // Damage has already been sent above whatever this returns; it only decides whether the
        // effect spawns and the bullet is destroyed.
        if (!DoDamageCheck(collision.gameObject))
            return;

        if (m_Effect)
        {
            ContactPoint point = collision.contacts[0];
            Quaternion rotation = Quaternion.LookRotation(-point.normal);
            GameObject impactV = Instantiate(m_Effect, transform.position, transform.rotation) as GameObject;
            Destroy(impactV, m_EffectDestroyTime);
            var Effect = impactV.FetchComponent<IceEffect_4v4>();
            Effect.OnCollision(collision);
            // Clearing m_Effect means the effect is spawned at most once by this bullet.
            m_Effect = null;
        }
        Destroy(gameObject);

       
    }
}
