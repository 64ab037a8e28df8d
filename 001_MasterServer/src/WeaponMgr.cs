/*
 * Weapon registry that survives scene loads. Awake indexes the prefabs in m_WeaponKu by their
 * m_WeaponType. createWeapon clones the prefab for a type, stamps the uuid and type on the clone,
 * sets up its network sync under that uuid, and records it in m_WeaponBaseMap. FindWeaponById and
 * deleteWeapon read and remove entries there. Every access to m_WeaponBaseMap locks on the
 * dictionary, while m_WeaponTypeMap is filled in init and read without a lock.
 */
using UnityEngine;
using System.Collections.Generic;

class WeaponMgr:Singleton<WeaponMgr>
{
    public GameObject[] m_WeaponKu;
    public  Dictionary<E_WeaponType, WeaponBase> m_WeaponTypeMap = new Dictionary<E_WeaponType, WeaponBase>();
    public  Dictionary<long, WeaponBase> m_WeaponBaseMap         = new Dictionary<long, WeaponBase>();

    public static WeaponMgr getMe()
    {
        return Singleton<WeaponMgr>.Instance;
    }

    protected override void Awake()
    {
        // Keeps the manager and its prefab list alive across scene changes.
        DontDestroyOnLoad(this);
        base.Awake();
        init();
    }

    public void init()
    {
        // A null list leaves the type map empty, so every createWeapon call logs and returns null.
        if(m_WeaponKu==null)
        {
            return;
        }
        for (int i=0;i< m_WeaponKu.Length;i++)
        {
            GameObject weaponGame = m_WeaponKu[i];
            if(weaponGame==null)
            {
                continue;
            }
            WeaponBase weaponBase = weaponGame.GetComponent<WeaponBase>();
            if(weaponBase==null)
            {
                continue;
            }
            // Dictionary.Add throws on a duplicate key, so each weapon type may appear on only one
            // prefab in m_WeaponKu.
            m_WeaponTypeMap.Add(weaponBase.m_WeaponType, weaponBase);
        }
    }

    public WeaponBase FindWeaponByType(E_WeaponType type)
    {
        WeaponBase weaponBase;
        // An unknown type leaves weaponBase null, and that null is returned.
        m_WeaponTypeMap.TryGetValue(type, out weaponBase);
        return weaponBase;
    }


    public WeaponBase createWeapon(long uuid,E_WeaponType _WeaponType, Vector3 vector, Quaternion quaternion)
    {
        WeaponBase weaponBase = FindWeaponByType(_WeaponType);
        if(weaponBase==null)
        {
            logMgr.log(" error WeaponBase createWeapon  "+ _WeaponType);
            return null;
        }
        GameObject newGameObject = GameObject.Instantiate(weaponBase.gameObject, vector, quaternion);

        WeaponBase newwaa = newGameObject.GetComponent<WeaponBase>();
        newwaa.m_uuid = uuid;
        newwaa.m_WeaponType = _WeaponType;

        NetworkSyncObject networkSyncObject = newGameObject.FetchComponent<NetworkSyncObject>();
        networkSyncObject.InitNetworkIndex(uuid);

        networkSyncObject.Init();

        // Registration goes through AddWeapon; TryAdd keeps the existing entry when the uuid is
        // already present.
        WeaponMgr.getMe().AddWeapon(newwaa);

        return newwaa;
    }


    public void AddWeapon(WeaponBase weaponBase)
    {
        lock (m_WeaponBaseMap)
        {
            m_WeaponBaseMap.TryAdd(weaponBase.m_uuid, weaponBase);
        }
    }

    public WeaponBase FindWeaponById(long uuid)
    {
        WeaponBase weaponBase;
        lock (m_WeaponBaseMap)
        {
            m_WeaponBaseMap.TryGetValue(uuid, out weaponBase);
        }
        return weaponBase;
    }

    public void deleteWeapon(WeaponBase weaponBase)
    {
        lock (m_WeaponBaseMap)
        {
            // Removes by the weapon's current m_uuid; an id that is not in the map is ignored.
            if (m_WeaponBaseMap.ContainsKey(weaponBase.m_uuid))
            {
                m_WeaponBaseMap.Remove(weaponBase.m_uuid);
            }
        }
    }
}
