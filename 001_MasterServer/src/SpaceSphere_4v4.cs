/*
 * A trigger sphere that slows every Rigidbody inside it and explodes after m_LifeTime seconds. On
 * entry, each body's drag is recorded, either from an existing DragRecover or from the body
 * itself, in which case it is also stored on a new DragRecover. While the body stays inside, its
 * drag and angular drag grow by m_SpaceFactor on every physics step. Leaving restores the recorded
 * values. The explosion disables the collider, sends m_ExplodeDamageSize damage to each tracked
 * Rigidbodys-tagged part, restores every recorded drag and clears the map.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class SpaceSphere_4v4 : MonoBehaviour
{
    public float m_SpaceRange = 10;
    public float m_SpaceFactor = 10;

    public int m_ExplodeDamageSize = 99;
    public float m_LifeTime = 4;

    [HideInInspector]
    public int m_playerid;

    public Dictionary<Rigidbody, RigidDrag> m_RigidDic = new Dictionary<Rigidbody, RigidDrag>();//在球体内的刚性体，用来临时修改阻尼 

    Collider collider;

    void Start()
    {
        collider = GetComponent<Collider>();
        StartCoroutine(Boom());
    }

    void OnTriggerEnter(Collider other)
    {
        if (!other)
            return;
        if (!other.GetComponent<Rigidbody>())
            return;
        Rigidbody rig = other.GetComponent<Rigidbody>();
        if (m_RigidDic.ContainsKey(rig))
            return;
        // The values stored on an existing DragRecover are used instead of the body's current,
        // possibly raised, drag.
        DragRecover dragRecive = other.GetComponent<DragRecover>();
        if (dragRecive)
        {
            RigidDrag rigDrag;
            rigDrag.Drag = dragRecive.m_Drag;
            rigDrag.AngleDrag = dragRecive.m_AngleDrag;
            m_RigidDic.TryAdd(rig, rigDrag);
        }
        else
        {
            dragRecive = other.gameObject.AddComponent<DragRecover>();
            RigidDrag rigDrag;
            rigDrag.Drag = rig.drag;
            dragRecive.m_Drag = rig.drag;
            rigDrag.AngleDrag = rig.angularDrag;
            dragRecive.m_AngleDrag = rig.angularDrag;
            m_RigidDic.TryAdd(rig, rigDrag);
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (!other)
            return;

        if (!other.GetComponent<Rigidbody>())
            return;

        Rigidbody rig = other.GetComponent<Rigidbody>();
        if (!m_RigidDic.ContainsKey(rig))
            return;

        // The growth adds up over time: with a factor of 10 and a 0.02 s step, drag rises by about
        // 500 per second inside the sphere.
        other.GetComponent<Rigidbody>().drag = other.GetComponent<Rigidbody>().drag + m_SpaceFactor;
        other.GetComponent<Rigidbody>().angularDrag = other.GetComponent<Rigidbody>().angularDrag + m_SpaceFactor;
    }

    void OnTriggerExit(Collider other)
    {
        if (!other)
            return;

        if (!other.GetComponent<Rigidbody>())
            return;
        Rigidbody rig = other.GetComponent<Rigidbody>();

        if (m_RigidDic.ContainsKey(rig))
        {
            rig.drag = m_RigidDic[rig].Drag;
            rig.angularDrag = m_RigidDic[rig].AngleDrag;
            m_RigidDic.Remove(rig);
        }
    }

    IEnumerator Boom()
    {
        yield return new WaitForSeconds(m_LifeTime);
        collider.enabled = false;
        foreach (var kv in m_RigidDic)
        {
            //爆炸杀死球内所有玩家以及摄像机方向，并还原刚性体的阻尼
            if (kv.Key == null)
                continue;

            if (kv.Key.CompareTag("Rigidbodys"))
            {
                Player_4v4 player = kv.Key.transform.root.GetComponent<Player_4v4>();
                // Each tracked Rigidbodys part gets its own damage message, so a player with
                // several parts inside receives several. The force direction and size are zero.
                int index = kv.Key.transform.GetComponent<RigidBodyIndexHolder>().Index;

                DamageForce_4v4 damageInfo;
                damageInfo.AttackObjType = E_AttackObjType.e_HotWeapon;
                damageInfo.playerid = m_playerid;
                damageInfo.weaponType = E_WeaponType.SpaceGun;
                damageInfo.damage = m_ExplodeDamageSize;
                damageInfo.ForceDir = Vector3.zero;
                damageInfo.index = index;
                damageInfo.ForceSize = 0.0f;

                player.m_healthHandle.PlayerSendTakeDamage(damageInfo, true);
            }
            kv.Key.drag = kv.Value.Drag;
            kv.Key.angularDrag = kv.Value.AngleDrag;
        }
        m_RigidDic.Clear();
    }


}
