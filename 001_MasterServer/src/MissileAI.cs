/*
 * Missile whose flight runs only on the server. It drifts sideways, then after a random delay
 * picks an upward speed that a negative factor pulls down each frame, and it points along its
 * velocity. Hitting ground or a player body makes the server send a destroy message. When the
 * object is then destroyed on any peer, OnDestroy spawns the explosion effect and damages and
 * pushes everything in range.
 */
using UnityEngine;
public class MissileAI : MonoBehaviour
{
    public int m_DamageSize = 30;
    public float m_ExplosionRadius = 20.0f;
    public float m_ExplosionForce = 1000.0f;

    public GameObject m_BaoZhaEffect;
    Transform m_ChildMissle;
    float m_StartSpeedX;
    float m_StartSpeedY;
    float m_ReduceFactorY = -9;

    float m_StartChangeYTimer;
    float m_StartChangeYTime;
    bool flag = true;
    bool m_IsServer;

    NetworkSyncObject m_NetworkSyncObject;
    void Start()
    {
        m_IsServer = CommonConstants.isServer;
        m_NetworkSyncObject = GetComponent<NetworkSyncObject>();
        if (!m_IsServer)
            return;
        m_StartSpeedX = Random.Range(-5, -7);
        m_ReduceFactorY = Random.Range(-3, -5);
        m_StartChangeYTime = Random.Range(0.5f, 1);
    }
    void Update()
    {
        if (!m_IsServer)
            return;
        m_StartChangeYTimer += Time.deltaTime;
        if (m_StartChangeYTimer >= m_StartChangeYTime)
        {
            // The vertical speed is drawn only once, on the first frame past the delay; drawing 4
            // with a factor of -4, for example, makes it 0 after one second and negative after
            // that.
            if (flag)
            {
                m_StartSpeedY = Random.Range(-1, 6);
                flag = false;
            }
            m_StartSpeedY += m_ReduceFactorY * Time.deltaTime;
        }
        transform.Translate(new Vector3(m_StartSpeedX, m_StartSpeedY,0) * Time.deltaTime, Space.World);
        transform.forward = new Vector3(m_StartSpeedX, m_StartSpeedY, 0).normalized;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.CompareTag("Ground")|| collision.collider.CompareTag("Rigidbodys"))
        {
            if (m_IsServer)
            {
                if (m_NetworkSyncObject == null)
                    return;
                pClientMsgNetObjDestroy.getMe().SendObjDestroyMsgToPserver(m_NetworkSyncObject.m_Index,0);

            }

        }
    }
    private void OnDestroy()
    {
        if (m_BaoZhaEffect != null)
        {
            Instantiate(m_BaoZhaEffect, transform.position, Quaternion.identity);
        }
        ExplosionDamage();
    }
    private void ExplosionDamage()
    {
        Collider[] hitColliders = Physics.OverlapSphere(transform.position, m_ExplosionRadius);       //  获取这个球内的所有碰撞体
        for (int i = 0; i < hitColliders.Length; i++)
        {
            Collider hit = hitColliders[i];
            if (!hit)
                continue;
            if (hit.CompareTag("Rigidbodys"))
            {
                // A body part without a player on its root is skipped entirely, including the
                // health and force steps below.
                player Player = hit.transform.root.GetComponent<player>();
                if (!Player)
                {
                    continue;
                }
                // The hit part's index from RigidBodyIndexHolder is sent with the damage.
                int donatepid = hit.transform.GetComponent<RigidBodyIndexHolder>().Index;
                Player.m_healthHandle.PlayerSendTakeDamage(m_DamageSize, gameObject, Vector3.zero, donatepid, 0, true);
            }
            ObjectHealth hp = hit.transform.GetComponent<ObjectHealth>();
            if (hp)
                hp.ReduceHp(m_DamageSize);

            // Force falls off with distance from the blast centre out to the same radius used for
            // the overlap.
            if (hit.GetComponent<Rigidbody>())
                hit.GetComponent<Rigidbody>().AddExplosionForce(m_ExplosionForce, transform.position, m_ExplosionRadius);


        }
    }
}
