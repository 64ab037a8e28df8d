/*
 * A bomb that grows for m_scaleTime seconds and then explodes: it damages and pushes everything
 * within m_ExplosionRadius, plays an effect and destroys itself. On the server, a hard enough hit
 * from another rigidbody sends a bomb state message for this object's network index. The
 * m_shanghai and m_boomflag flags keep the damage and the effect to a single run.
 */
using UnityEngine;

public class BoomDan : MonoBehaviour
{
    public float m_ExplosionRadius;
    public float m_ExplosionForce;
    public float m_relativeVelocity;
    public GameObject m_boom;

    public float m_scaleTime = 3f;
    public int m_atk = 4;
    public NetworkSyncObject m_NetworkSyncObject;

    private float m_shakeTimer = 0f;
    private Rigidbody m_Case;
    private bool m_shanghai, m_boomflag;
    /// <summary>
    /// flag starts true, so the countdown runs from spawn; StartBoom only sets it again.
    /// </summary>
    private bool flag = true;

    // Use this for initialization
    void Start()
    {
        m_Case = transform.GetComponent<Rigidbody>();
        m_NetworkSyncObject = transform.GetComponent<NetworkSyncObject>();
    }

    // Update is called once per frame
    void Update()
    {
        if (flag)
        {
            // Growth of 0.007 per frame on X and Y depends on frame rate: at 60 fps over 3 s the
            // scale grows by about 1.26.
            if (m_shakeTimer <= m_scaleTime)
            {
                m_shakeTimer += Time.deltaTime;
                ChangeScale();
            }
            else if (!m_boomflag)
            {
                AddExplosionForce();
                PlayExplosionEffect();
                // Destruction is delayed by 0.1 s; m_boomflag, set in PlayExplosionEffect, stops
                // this branch from running again in the meantime.
                Destroy(this.gameObject, 0.1f);
            }
        }
    }

    public void StartBoom()
    {
        flag = true;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.rigidbody)
        {
            // Only a hit from another rigidbody moving at least m_relativeVelocity relative to the
            // bomb counts.
            if (collision.relativeVelocity.magnitude >= m_relativeVelocity)
            {
                if (CommonConstants.isServer)
                {
                    pClientMsgOBjState.getMe().SendObjectState(eOBjState.eOBjState_bome, (long)m_NetworkSyncObject.m_Index);
                }
            }
        }
    }

    void ChangeScale()
    {
        Vector3 v3 = new Vector3(0.007f, 0.007f, 0f);
        transform.localScale += v3;
    }

    void shanghai()
    {
        if (m_shanghai)
        {
            return;
        }
        m_shanghai = true;
        DynMeshCollider.OnCollisionEnter_Explosive(transform.position, m_ExplosionRadius);
        BulletBase.ExplosionDamageEX(transform.position, m_ExplosionRadius, m_atk, gameObject, m_ExplosionForce);
    }

    void AddExplosionForce()
    {
        shanghai();
        Vector3 explosionPos = transform.position;
        Collider[] colliders = Physics.OverlapSphere(explosionPos, m_ExplosionRadius);
        foreach (Collider hit in colliders)
        {
            Rigidbody rb = hit.GetComponent<Rigidbody>();

            if (rb != null)
            {
                Vector3 direction = hit.transform.position - transform.position;
                if (direction.magnitude > 0)
                {
                    // The push scales with radius over distance and is skipped at zero distance.
                    // With force 100, radius 4, distance 2 and fixedDeltaTime 0.02 the added
                    // acceleration is 100 × 0.02 × 2 = 4.
                    rb.AddForce(direction.normalized * m_ExplosionForce * Time.fixedDeltaTime * (m_ExplosionRadius / direction.magnitude), ForceMode.Acceleration);
                }
            }
        }
    }

    void PlayExplosionEffect()
    {
        if (m_boomflag)
        {
            return;
        }
        m_boomflag = true;
        xingnengMgr.getMe().CreateTexiaoBaozha(transform.position);
    }
}
