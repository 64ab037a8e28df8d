/*
 * A mine launched by one force that stays harmless for m_CanDamageTime seconds and then blinks
 * between two materials. Once armed, any contact with a Rigidbodys-tagged collider makes the
 * server send a network destroy message for its synced object index. This happens both on entering
 * contact and while contact stays. Shortly before m_Lifetime ends, Cancel clears the effect and
 * the explosive flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LandmineBullet_4v4 : BulletBase_4v4
{
    public float m_CanDamageTime = 3.0f;
    public float M_BlinkFrequency = 0.2f;
    public Material m_NormalMaterial;
    public Material m_ShineMaterial;

    MeshRenderer m_MeshRenderer;

    float m_CanDamageTimeCount;

    public override void Start()
    {
        base.Start();

        m_MeshRenderer = transform.GetChild(0).GetComponent<MeshRenderer>();

        // Runs 0.1 s before m_Lifetime, for example at 9.9 s for a 10 s lifetime.
        Invoke("Cancel", m_Lifetime - 0.1f);
        Fly();
        StartCoroutine(Blink());
    }

    void Update()
    {
        m_CanDamageTimeCount += Time.deltaTime;
    }


    public override void Fly()
    {
        m_rigid.AddForce(m_direction * m_Speed);
    }

    public override void OnCollisionEnter(Collision collision)
    {
        if (!CommonConstants.isServer)
            return;

        if (m_CanDamageTimeCount < m_CanDamageTime)
            return;

        if (collision.collider.CompareTag("Rigidbodys"))
        {
            Mode4v4.M4v4ServerMsgNetObjDestroy.getMe().SendObjDestroyMsg(m_NetworkSyncObject.m_Index);
        }
    }

    /// <summary>
    /// Repeats the enter check, so a body already resting on the mine when it arms still sets it
    /// off.
    /// </summary>
    void OnCollisionStay(Collision collision)
    {
        if (!CommonConstants.isServer)
            return;

        if (m_CanDamageTimeCount < m_CanDamageTime)
            return;
        if (collision.collider.CompareTag("Rigidbodys"))
        {

            Mode4v4.M4v4ServerMsgNetObjDestroy.getMe().SendObjDestroyMsg(m_NetworkSyncObject.m_Index);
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
        while (true)
        {
            m_MeshRenderer.material = m_ShineMaterial;
            yield return new WaitForSeconds(M_BlinkFrequency);
            m_MeshRenderer.material = m_NormalMaterial;
            yield return new WaitForSeconds(M_BlinkFrequency);
        }
      
    }
}
