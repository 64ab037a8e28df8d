/*
 * On the server, keeps one weapon pickup per spawner: when the match allows it and none is
 * present, a timer waits m_FallWeaponIntervalTime, picks a random listed weapon type and
 * broadcasts its creation at m_fallpoint.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponRefresh_4v4 : MonoBehaviour
{

    public float m_FallWeaponIntervalTime = 3;

    public Transform m_fallpoint;

    private int m_uuid;

    private bool m_issend = false;

    private WeaponModel_4v4 m_weaponModel_4V4;

    public List<E_WeaponType> m_E_WeaponTypes = new List<E_WeaponType>();


    // Use this for initialization
    void Start()
    {
        m_uuid = transform.GetComponent<NetworkSyncObject_4v4>().m_Index;
    }

    // Update is called once per frame
    void Update()
    {
        WeaponCreate();
    }

    void WeaponCreate()
    {
        if (!CommonConstants.isServer)
            return;
        // Stops only when the game has not started and RandomFIghtMgr also disallows it.
        if (!SingletonCurScene<M4v4Mgr>.getMe().GetGameStart() &&!RandomFIghtMgr.getMe().m_isCan)
            return;
        if(m_issend)
            return;
        if (m_weaponModel_4V4)
            return;
        // m_issend blocks new timers until SetWeapon arrives or the type lookup fails.
        m_issend = true;
        TimerMgr.getMe().CreateTimer(new TimerHandler(SendCreate), m_FallWeaponIntervalTime);
    }

    void SendCreate()
    {
        if (m_E_WeaponTypes.Count == 0)
            return;

        if (m_weaponModel_4V4)
            return;

        E_WeaponType type = m_E_WeaponTypes[Random.Range(0, m_E_WeaponTypes.Count)];

        WeaponModel_4v4 weaponModel = WeaponMgr_4v4.getMe().FindWeaponModelByType(type);

        if (!weaponModel)
        {
            m_issend = false;
            return;
        }
        M4v4ClientMsgCreateWeaponModel.getMe().SendWeaponModelToAllClient((int)CreateUUID.CreateID(), type, m_fallpoint.position, m_uuid);

    }

    /// <summary>
    /// Clears m_issend; the next spawn waits until this model is gone.
    /// </summary>
    public void SetWeapon(WeaponModel_4v4 weaponModel_4V4)
    {
        m_weaponModel_4V4 = weaponModel_4V4;
        m_issend = false;
    }
}
