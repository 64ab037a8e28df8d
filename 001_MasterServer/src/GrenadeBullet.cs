/*
 * A projectile given one push along m_direction and kept facing its velocity while it moves. It is
 * destroyed m_collisionDestroyTime seconds after its first collision.
 */
using UnityEngine;


public class GrenadeBullet : BulletBase
{

    public float m_collisionDestroyTime = 0.1f;

    public override void Start()
    {
        base.Start();
        Fly();
    }

    public override void Fly()
    {
        m_rigid.AddForce(m_direction * m_Speed);
    }

    private void FixedUpdate()
    {
        if (!m_rigid)
        {
            return;
        }
        if (m_rigid.velocity.normalized != Vector3.zero)
        {
            transform.forward = m_rigid.velocity.normalized;
        }
    }

    public override void OnCollisionEnter(Collision collision)
    {
        Destroy(gameObject, m_collisionDestroyTime);
    }
}
