/*
 * A laser that casts two parallel rays, m_Width apart along local right, and uses the nearer hit
 * to size the line, the glow marker and the particle box. On the server ShootLaser runs roughly
 * every 0.2 s of fixed time; elsewhere it runs every fixed step. A hit object with a rigidbody is
 * pushed along the beam. A hit player body part, BossBase or ObjectHealth loses m_DamageSize.
 */
using System.Collections.Generic;
using UnityEngine;

public class LaserLight : MonoBehaviour
{

    public float m_Force = 80;
    public int m_DamageSize = 1;

    [HideInInspector]
    public LineRenderer m_lineRenderer;
    [HideInInspector]
    public ParticleSystem m_particleSystem;
    public Transform m_jiguangglow;

    public float m_Width;   /// 发出射线的距离
    public bool isHardStraight;
    private float m_updatetime;

    void Start()
    {
        m_lineRenderer = GetComponentInChildren<LineRenderer>();
        m_particleSystem = GetComponentInChildren<ParticleSystem>();

    }




    private void FixedUpdate()
    {
        if (CommonConstants.isServer)
        {
            m_updatetime += Time.deltaTime;
            if (m_updatetime > 0.2)
            {
                ShootLaser();
                m_updatetime = 0;
            }
        }
        else
        {
            ShootLaser();
        }
    }

    /// <summary>
    /// 激光射线
    /// </summary>
    public void ShootLaser()
    {
        //装射线的List
        List<RaycastHit> raycastHitNew = new List<RaycastHit>();

        ShootRay(transform.position + transform.right * m_Width / 2, transform.forward, raycastHitNew);
        ShootRay(transform.position - transform.right * m_Width / 2, transform.forward, raycastHitNew);

        // With no hits, the default hit keeps distance 10000 and no transform. The beam is then
        // drawn 10000 units long and nothing is affected.
        RaycastHit raycastHit = MinDisRaycasthit(raycastHitNew);

        m_lineRenderer.SetPosition(0, transform.position);
        m_lineRenderer.SetPosition(1, transform.position + transform.forward * raycastHit.distance);

        if (m_jiguangglow)
        {
            m_jiguangglow.position = transform.position + transform.forward * raycastHit.distance;
        }

        // Centers the particle system halfway along the beam and stretches its box x to the beam
        // length. A 6-unit hit centers it at 3 units with box x set to 6.
        m_particleSystem.transform.position = transform.position + transform.forward * +raycastHit.distance / 2;
        ParticleSystem.ShapeModule shapeModule = m_particleSystem.shape;
        shapeModule.box = new Vector3(raycastHit.distance, shapeModule.box.y, shapeModule.box.z);



        if (!raycastHit.transform)
            return;

        Rigidbody rigidbody = raycastHit.transform.GetComponent<Rigidbody>();
        if (rigidbody)
        {
            rigidbody.AddForce(transform.forward * m_Force);
        }
        if (raycastHit.transform.CompareTag("Rigidbodys"))
        {
            //打中了玩家
            player p = raycastHit.transform.root.GetComponent<player>();
            int rigindex = raycastHit.transform.GetComponent<RigidBodyIndexHolder>().Index;
            // Damage goes through the player's health handle, with the index of the body part that
            // was struck.
            p.m_healthHandle.PlayerSendTakeDamage(m_DamageSize, gameObject, Vector3.zero, rigindex, 0, isHardStraight);
        }

        //打中了BOSS
        BossBase bossBase = raycastHit.transform.GetComponent<BossBase>();
        if (bossBase)
        {
            bossBase.ReduceHp(m_DamageSize);
        }

        // 打中了房间场景中的物体
        ObjectHealth health = raycastHit.transform.GetComponent<ObjectHealth>();
        if (health)
        {
            health.ReduceHp(m_DamageSize);
        }


    }




    public void ShootRay(Vector3 Position, Vector3 Direction, List<RaycastHit> raycastHitN)
    {
        Ray ray = new Ray(Position, Direction);
        RaycastHit hit;
        // Rays reach at most 100 units and see only layers 8 and 11. Misses add nothing to the
        // list.
        if (Physics.Raycast(ray, out hit, 100, (1 << 11) | (1 << 8)))
        {
            Debug.DrawLine(Position, hit.point, Color.red);
            raycastHitN.Add(hit);
        }
    }

    public RaycastHit MinDisRaycasthit(List<RaycastHit> raycastHitN)
    {
        RaycastHit raycastHit;
        raycastHit = new RaycastHit();
        // Starting at 10000, beyond the 100-unit ray range, lets any real hit win the comparison.
        raycastHit.distance = 10000;
        for (int i = 0; i < raycastHitN.Count; i++)
        {
            if (raycastHitN[i].distance < raycastHit.distance)
            {
                raycastHit = raycastHitN[i];
            }
        }
        return raycastHit;
    }
}
