/*
 * A timed field that raises drag on rigidbodies inside it, then bursts after m_LifeTime seconds.
 * On entry it records each body's original drag, both in m_RigidDic and in a DragRecover component
 * left on the object; a later field then reuses those stored values rather than raised ones. While
 * a body is inside, its drag and angular drag grow by m_SpaceFactor on every physics step, and
 * they are restored on exit. At the burst the collider is disabled. Each body still tracked takes
 * m_ExplodeDamageSize damage through whichever health components it has, and then gets its drag
 * back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpaceSphere : MonoBehaviour
{
    public float m_SpaceRange = 10;

    public float m_SpaceFactor = 10;

    public int m_ExplodeDamageSize = 99;

    public float m_LifeTime = 4f;

    private Collider collider;

    public Dictionary<Rigidbody, RigidDrag> m_RigidDic = new Dictionary<Rigidbody, RigidDrag>();
    void Start()
    {
        collider = GetComponent<Collider>();
        StartCoroutine(Boom());
    }

    void OnTriggerEnter(Collider other)
    {
        if (!other)
        {
            return;
        }

        if (!other.GetComponent<Rigidbody>())
        {
            return;
        }

        Rigidbody otherRigidbody = other.GetComponent<Rigidbody>();

        // Bodies already tracked are not recorded again, so the saved values remain the ones from
        // before entry.
        if (m_RigidDic.ContainsKey(otherRigidbody))
        {
            return;
        }

        DragRecover dragRecover = other.GetComponent<DragRecover>();

        if (dragRecover)
        {
            RigidDrag rigidDrag;
            rigidDrag.Drag = dragRecover.m_Drag;
            rigidDrag.AngleDrag = dragRecover.m_AngleDrag;

            m_RigidDic.TryAdd(otherRigidbody, rigidDrag);
        }
        else
        {
            dragRecover = other.gameObject.AddComponent<DragRecover>();
            RigidDrag rigidDrag;
            rigidDrag.Drag = otherRigidbody.drag;
            dragRecover.m_Drag = otherRigidbody.drag;
            rigidDrag.AngleDrag = otherRigidbody.angularDrag;
            dragRecover.m_AngleDrag = otherRigidbody.angularDrag;

            m_RigidDic.TryAdd(otherRigidbody, rigidDrag);
        }

    }

    void OnTriggerStay(Collider other)
    {
        if (!other)
        {
            return;
        }

        if (!other.GetComponent<Rigidbody>())
        {
            return;
        }

        Rigidbody otherRigidbody = other.GetComponent<Rigidbody>();
        if (!m_RigidDic.ContainsKey(otherRigidbody))
        {
            return;
        }

        // Drag accumulates. With m_SpaceFactor 10 and a 0.02 s fixed step, drag rises by about 500
        // for each second spent inside.
        other.GetComponent<Rigidbody>().drag += m_SpaceFactor;
        other.GetComponent<Rigidbody>().angularDrag += m_SpaceFactor;
    }

    void OnTriggerExit(Collider other)
    {
        if (!other)
        {
            return;
        }

        if (!other.GetComponent<Rigidbody>())
        {
            return;
        }

        Rigidbody otherRigidbody = other.GetComponent<Rigidbody>();
        if (m_RigidDic.ContainsKey(otherRigidbody))
        {
            // Restores the values recorded on entry and stops tracking the body.
            otherRigidbody.drag = m_RigidDic[otherRigidbody].Drag;
            otherRigidbody.angularDrag = m_RigidDic[otherRigidbody].AngleDrag;
            m_RigidDic.Remove(otherRigidbody);
        }
    }

    IEnumerator Boom()
    {
        yield return new WaitForSeconds(m_LifeTime);
        // The field stops catching new bodies before the burst is applied.
        collider.enabled = false;

        foreach (KeyValuePair<Rigidbody, RigidDrag> Rigid in m_RigidDic)
        {
            // Destroyed rigidbodies compare equal to null in Unity and are skipped.
            if (Rigid.Key == null)
            {
                continue;
            }
            if (Rigid.Key.CompareTag("Rigidbodys"))
            {
                player playerscp = Rigid.Key.transform.root.GetComponent<player>();
                int index = Rigid.Key.transform.GetComponent<RigidBodyIndexHolder>().Index;
                playerscp.m_healthHandle.PlayerSendTakeDamage(m_ExplodeDamageSize, gameObject,Vector3.zero, index);
            }

            // A body with several of these health components takes the damage through each of
            // them.
            BossBase boss = Rigid.Key.transform.GetComponent<BossBase>();
            if (boss)
            {
                boss.ReduceHp(m_ExplodeDamageSize);
            }

            ObjectHealth objhealth = Rigid.Key.transform.GetComponent<ObjectHealth>();
            if (objhealth)
            {
                objhealth.ReduceHp(m_ExplodeDamageSize);
            }

            Rigid.Key.drag = Rigid.Value.Drag;
            Rigid.Key.angularDrag = Rigid.Value.AngleDrag;
        }

        m_RigidDic.Clear();
    }
}
