/*
 * A missile launched at a fixed speed that turns a fixed angle about the world Z axis every
 * physics step, so its path curls within the XY plane. It destroys itself on touching anything
 * tagged Rigidbodys.
 */
using UnityEngine;
public class ArcMissile : BulletBase {

    //指定一个初速度
    public float m_FirstVelocity = 200f;
    //一个旋转速度
    public int m_RotateAngle = 10;
    public override void Start()
    {
        base.Start();
        m_rigid.velocity = transform.forward * m_FirstVelocity;
    }
    void FixedUpdate()
    {
        Fly();
    }
    public override void Fly()
    {
        //先获得方向
        transform.forward = m_rigid.velocity.normalized;
        //使方向 向目标面向移动
        transform.Rotate(Vector3.forward, m_RotateAngle, Space.World);
        //将方向应用到移动中
        m_rigid.velocity = new Vector3(transform.forward.x * m_Speed * Time.fixedDeltaTime, transform.forward.y * m_Speed * Time.fixedDeltaTime, 0f);
    }
    public override void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.CompareTag("Rigidbodys"))
        {
            Object.Destroy(gameObject);
        }
    }
    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
