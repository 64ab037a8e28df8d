/*
 * Drops a mine that is pushed once in its launch direction and stays harmless for m_CanDamageTime
 * seconds while Update counts its age. After that it blinks between two materials. On the server,
 * touching or resting against a collider tagged "Rigidbodys" asks the server to destroy the mine's
 * networked object, using its sync index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LandmineBullet : BulletBase
{
    public float M_BlinkFrequency = 0.2f;
    public float m_CanDamageTime = 3;
    public Material m_NormalMaterial;
    public Material m_ShineMaterial;
    private MeshRenderer m_MeshRenderer;
    private float m_CanDamageTimeCount;

    public override void Start()
    {
        base.Start();
        m_MeshRenderer = transform.GetChild(0).GetComponent<MeshRenderer>();
        // Scheduled 0.1 s before m_Lifetime runs out, so the effect and explosive flags are
        // cleared before the base lifetime ends.
        Invoke("Cancel", (m_Lifetime - 0.1f));
        Fly();
        StartCoroutine(Blink());
    }

    private void Update()
    {
        m_CanDamageTimeCount += Time.deltaTime;
    }

    //直线子弹飞行
    public override void Fly()
    {
        m_rigid.AddForce(m_direction * m_Speed);
    }

    public override void OnCollisionEnter(Collision collision)
    {
        if (CommonConstants.isServer == false) return;
        // Arming gate: with the default of 3, every contact in the first 3 seconds after spawn is
        // ignored.
        if (m_CanDamageTimeCount < m_CanDamageTime) return;

        if (collision.collider.CompareTag("Rigidbodys"))
        {
            pClientMsgNetObjDestroy.getMe().SendObjDestroyMsgToPserver(m_NetworkSyncObject.m_Index, 0);
        }
    }
    /// <summary>
    /// Also checked every physics step of contact, so a body already resting on the mine when it
    /// arms still triggers it without a fresh collision.
    /// </summary>
    private void OnCollisionStay(Collision collision)
    {
        if (CommonConstants.isServer == false) return;
        if (m_CanDamageTimeCount < m_CanDamageTime) return;

        if (collision.collider.CompareTag("Rigidbodys"))
        {
            pClientMsgNetObjDestroy.getMe().SendObjDestroyMsgToPserver(m_NetworkSyncObject.m_Index, 0);
        }
    }

    void Cancel()
    {
        m_Effect = null;
        m_Explosive = false;

    }

    IEnumerator Blink()
    {
        yield return new WaitForSeconds(m_CanDamageTime);
        // The blinking starts only once the mine is armed. It alternates materials every
        // M_BlinkFrequency seconds, so the default 0.2 gives one full cycle every 0.4 s until the
        // object is destroyed.
        while (true)
        {
            m_MeshRenderer.material = m_ShineMaterial;
            yield return new WaitForSeconds(M_BlinkFrequency);
            m_MeshRenderer.material = m_NormalMaterial;
            yield return new WaitForSeconds(M_BlinkFrequency);
        }

    }
}
