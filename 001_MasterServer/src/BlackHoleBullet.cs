/*
 * A projectile launched at a fixed speed that keeps flying along its heading in the XY plane. It
 * gains speed every physics step and destroys itself on any collision.
 */
using UnityEngine;

public class BlackHoleBullet : BulletBase
{
    //指定一个初速度
    public float m_FirstVelocity = 200f;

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
        //重新设置子弹朝向,指向移动方向
        if (m_rigid.velocity != Vector3.zero)
        {
            transform.forward = m_rigid.velocity.normalized;
        }
        m_rigid.velocity = new Vector3(transform.forward.x * m_Speed * Time.fixedDeltaTime, transform.forward.y * m_Speed * Time.fixedDeltaTime, 0f);

        // The check comes before the increment, so the last step can carry m_Speed past m_SpeedMax
        // by up to one increment.
        if (m_Speed < m_SpeedMax)
        {
            m_Speed += m_SpeedMult * Time.fixedDeltaTime;
        }
    }

    public override void OnCollisionEnter(Collision collision)
    {
        Destroy(gameObject);
    }
}
