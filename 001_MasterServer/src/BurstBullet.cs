/*
 * A projectile that flies along its heading in the XY plane. It bursts 0.1 seconds after its first
 * collision: it destroys itself and spawns three SpringBullets, one along its current direction
 * and two turned 30 degrees either way about Z. The m_iscollison flag makes every later collision
 * do nothing, so only one burst happens.
 */
using UnityEngine;
public class BurstBullet : BulletBase
{
    public SpringBullet m_SpringBullet;
    public float m_SpringBulletSpeed = 2000;
    private bool m_iscollison = false;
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
        if(m_rigid.velocity != Vector3.zero)
        {
            transform.forward = m_rigid.velocity.normalized;
        }
        m_rigid.velocity = new Vector3(transform.forward.x * m_Speed * Time.fixedDeltaTime, transform.forward.y * m_Speed * Time.fixedDeltaTime, 0f); 
    }


    public override void OnCollisionEnter(Collision collision)
    {
        if (m_iscollison)
        {
            return;
        }
        m_iscollison = true;
        Invoke("Collison", 0.1f);
    }

    private void Collison()
    {
        Destroy(gameObject);

        // Destroy takes effect only at the end of the frame, so the velocity and transform are
        // still readable here.
        Vector3 rightDir = m_rigid.velocity.normalized;
        Vector3 rightDir1 = Quaternion.AngleAxis(30, Vector3.forward) * rightDir;
        Vector3 rightDir2 = Quaternion.AngleAxis(30, -Vector3.forward) * rightDir;


        NewBullet(m_HotWeaponType, transform.position, transform.rotation, rightDir, m_Playerid, m_BulletAtk, m_Speed);

        // The side bullets are offset one unit down and one unit up. NewBullet flattens Z to 0,
        // and each child's speed is set from m_SpringBulletSpeed.
        NewBullet(m_HotWeaponType, transform.position - new Vector3(0, 1, 0), Quaternion.Euler(0, 90, 0), rightDir1,
            m_Playerid, m_BulletAtk, m_Speed);

        NewBullet(m_HotWeaponType, transform.position + new Vector3(0, 1, 0), Quaternion.Euler(0, 90, 0), rightDir2,
            m_Playerid, m_BulletAtk, m_Speed);
    }

    private SpringBullet NewBullet(E_WeaponType _HotWeaponType, Vector3 vec, Quaternion quaternion, Vector3 direction, int playerid, int bulletatk, float speed)
    {
        vec = new Vector3(vec.x, vec.y, 0f);
        var bullet = Instantiate(m_SpringBullet, vec, quaternion);
        bullet.m_HotWeaponType = _HotWeaponType;
        bullet.m_Playerid = playerid;
        bullet.m_BulletAtk = bulletatk;
        bullet.m_Speed = m_SpringBulletSpeed;
        bullet.m_direction = direction;
        bullet.IgnoreCollision();
        bullet.transform.forward = direction;

        return bullet;

    }


}
