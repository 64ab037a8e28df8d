/*
 * Flies a missile straight for a short run, then spirals. A perpendicular vector is rotated about
 * Z each physics step and added to a constant drift along the launch direction. The missile faces
 * its velocity and destroys itself on any collision.
 */
using UnityEngine;
using DG.Tweening;

public class SpiralMissile : BulletBase
{
    public float m_FirstVelocity = 200f;//初速度
    public int m_RotateAngle = 10;
    public int m_frameNum = 20;

    Vector3 m_vector;
    Vector3 m_Vector2;
    Vector3 m_vec;

    int m_numCount;

    // Start is called before the first frame update
    public override void Start()
    {
        base.Start();

            m_vector = transform.forward;
            // The starting side of the spiral depends on the sign of forward.x: -up when it is
            // positive, up otherwise.
            if (transform.forward.x > 0)
            {
                m_Vector2 = -transform.up;
            }
            else
            {
                m_Vector2 = transform.up;
            }

            m_rigid.velocity = transform.forward * m_FirstVelocity;
        



        
        
    }
    public void FixedUpdate()
    {
        Fly();

    }

    public override void Fly()
    {
        m_numCount++;

        // With m_frameNum at 20, the first 19 physics steps move straight at speed 10. On step 20
        // the missile turns to the side vector and starts the spiral.
        if (m_numCount < m_frameNum)
        {

            m_rigid.velocity = transform.forward *10;
            return;
        }
        else if(m_numCount == m_frameNum)
        {
            transform.forward = m_Vector2;
            m_vec = transform.forward;
        }

        // Rotating by m_RotateAngle each step gives one loop per 360 / angle steps. With 10
        // degrees and 0.02 s steps, that is 36 steps, or 0.72 s. The drift m_vector ×
        // m_FirstVelocity is added on top of the loop.
        m_vec = Quaternion.AngleAxis(m_RotateAngle, Vector3.forward) * m_vec;
        m_rigid.velocity = new Vector3(m_vec.x * m_Speed * Time.fixedDeltaTime, m_vec.y * m_Speed * Time.fixedDeltaTime, 0)+m_vector* m_FirstVelocity;

        
        if (m_rigid.velocity != Vector3.zero)
        {
            transform.forward = m_rigid.velocity.normalized;
        }

        if (m_Speed < m_SpeedMax)
        {

            m_Speed += m_SpeedMult * Time.fixedDeltaTime;
        }

    }

    public override void OnCollisionEnter(Collision collision)
    {
        Destroy(gameObject);
    }
    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
