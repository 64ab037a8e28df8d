/*
 * On the server, drops random weapons at this transform's position. The first drop comes
 * m_FallWeaponTime seconds after Start, then one every m_FallWeaponIntervalTime seconds, until
 * m_Fallnum drops have been sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FallTrans : MonoBehaviour {

    [HideInInspector]//武器类型
    public List<E_WeaponType> m_E_WeaponTypes = new List<E_WeaponType>();

    public float m_FallWeaponTime = 5;
    public float m_FallWeaponIntervalTime = 3;
    public int m_Fallnum=10;											//地图上武器数量
    /// <summary>
    /// Only ever increases here, so after m_Fallnum drops (10 by default) every later invoke
    /// returns early.
    /// </summary>
    private int m_FallnumCount=0;
    void Start()
    {
        // The method name string must match SendWeaponDrop exactly for InvokeRepeating to find it.
        InvokeRepeating("SendWeaponDrop", m_FallWeaponTime, m_FallWeaponIntervalTime);
    }

    public void SendWeaponDrop()
    {
        if (!CommonConstants.isServer)
        {
            return;
        }
        if(m_E_WeaponTypes.Count==0)
        {
            return;
        }

        if(m_FallnumCount >= m_Fallnum)
        {
            return;
        }

        // The integer Range excludes its maximum, so the index covers 0 to Count - 1.
        int indexrandom = UnityEngine.Random.Range(0, m_E_WeaponTypes.Count);

        E_WeaponType romdWeapon = m_E_WeaponTypes[indexrandom];

        pClientMsgDropWeapon.getMe().SendWeaponDropToAllClient(CreateUUID.CreateID(),romdWeapon, this.transform.position);
        m_FallnumCount++;
    }
}
