/*
 * A basic projectile given one push along m_direction and turned to face its velocity every frame.
 * On collision it damages a player body part, a boss or an ObjectHealth. It then destroys itself
 * if DoDamageCheck passes.
 */
using UnityEngine;
public class Bullet : BulletBase
{
    public override void Awake()
    {
        base.Awake();
    }
    public override void Start()
    {
        base.Start();
        Fly();
    }

    public override void Fly()
    {
        m_rigid.AddForce(m_direction * m_Speed);
    }

    private void Update()
    {
        transform.forward = m_rigid.velocity.normalized;
    }

    public override void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.CompareTag("Rigidbodys"))
        {
            player _player = collision.transform.root.GetComponent<player>();
            // Hits on the shooter's own body are ignored unless self-damage is enabled. Returning
            // here also skips the destroy, so the bullet keeps flying.
            if (m_Playerid == _player.m_playid && !m_IsDamageSelfPlayer)
            {
                return;
            }
            int Index = collision.transform.GetComponent<RigidBodyIndexHolder>().Index;
            _player.m_healthHandle.PlayerSendTakeDamage(m_BulletAtk, gameObject, transform.forward, Index, m_TakedamageForceSize, true);
            m_Effect = null;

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
        Destroy(gameObject);
    }
}
