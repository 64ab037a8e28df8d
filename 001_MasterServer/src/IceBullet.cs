/*
 * A projectile pushed once at start. On collision it damages a player body part, boss or
 * ObjectHealth. If DoDamageCheck then passes, it spawns m_Effect at its own position, passes the
 * collision to that IceEffect and destroys itself.
 */
using UnityEngine;

public class IceBullet : BulletBase
{
    public bool canadherency;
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
            player _player = collision.transform.root.GetComponent<player>();
            // Self hits return early, so no effect spawns and the bullet survives.
            if (m_Playerid == _player.m_playid && !m_IsDamageSelfPlayer)
            {
                return;
            }
            int Index = collision.transform.GetComponent<RigidBodyIndexHolder>().Index;
            _player.m_healthHandle.PlayerSendTakeDamage(m_BulletAtk, gameObject, transform.forward, Index, m_TakedamageForceSize, true);

        }
        BossBase Boss = collision.transform.GetComponent<BossBase>();
        if (Boss != null)
        {
            Boss.ReduceHp(m_BulletAtk);
        }
        ObjectHealth _ObjectHealth = collision.transform.GetComponent<ObjectHealth>();
        if (_ObjectHealth != null)
        {
            _ObjectHealth.ReduceHp(m_BulletAtk);
        }
        if (!DoDamageCheck(collision.gameObject))
        {
            return;
        }
        if (m_Effect)
        {
            ContactPoint contact = collision.contacts[0];
            Quaternion rot = Quaternion.LookRotation(-contact.normal);
            GameObject effct = Instantiate(m_Effect, transform.position, transform.rotation);
            Destroy(effct, m_EffectDestroyTime);
            IceEffect currentIceEffec = effct.FetchComponent<IceEffect>();
            currentIceEffec.OnCollision(collision);
            // Clearing m_Effect means any further collision before the object is gone spawns no
            // second effect.
            m_Effect = null;
        }

        Destroy(gameObject);
    }
}
