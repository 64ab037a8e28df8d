/*
 * Enemy bullet that flies along its facing each frame and lives at most four seconds. On its first
 * collision it damages a player body part and any ObjectHealth it hits, spawns a hit effect and
 * removes itself. Nothing here checks for the server.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
public class PlaneBullet : MonoBehaviour
{
    public int m_BulletDemage;
    public float m_MoveSpeed;
    public float m_TakedamageForceSize;
    GameObject m_Bullet;
    void Start()
    {
        Destroy(gameObject, 4);
        m_Bullet = Resources.Load<GameObject>("Prefabs/Enemy/BossPlane/Plane_Bullet_DestroyEffect");
    }
    void Update()
    {
        transform.Translate(transform.forward * m_MoveSpeed * Time.deltaTime, Space.World);
    }
    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.CompareTag("Rigidbodys"))
        {
            player Player = collision.transform.root.GetComponent<player>();
            int donatepid = collision.transform.GetComponent<RigidBodyIndexHolder>().Index;
            // The bullet's facing and m_TakedamageForceSize go with the damage, unlike the missile
            // blast, which sends a zero direction and zero force.
            Player.m_healthHandle.PlayerSendTakeDamage(m_BulletDemage, gameObject, transform.forward, donatepid, m_TakedamageForceSize, true);
        }
        ObjectHealth hp = collision.transform.GetComponent<ObjectHealth>();
        if (hp)
            hp.ReduceHp(m_BulletDemage);
        Instantiate(m_Bullet, transform.position, transform.rotation);
        Destroy(gameObject);
    }
}
