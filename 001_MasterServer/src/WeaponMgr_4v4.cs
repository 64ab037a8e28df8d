/*
 * Singleton catalogue of weapon prefabs plus a registry of spawned weapon models. On Awake, init
 * indexes the inspector arrays m_WeaponKu and m_WeaponModel by E_WeaponType. CreateWeaponModel
 * looks up a model prefab by type, instantiates it, and gives it a uuid and a network index. It
 * then records the clone in m_WeaponBaseMap, which FindWeaponModelById and DeleteWeapon use by
 * uuid.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

class WeaponMgr_4v4 : Singleton<WeaponMgr_4v4>
{
    public WeaponBase_4v4[] m_WeaponKu;
    public WeaponModel_4v4[] m_WeaponModel;
    //武器数据map
    public Dictionary<E_WeaponType, WeaponBase_4v4> m_WeaponTypeMap = new Dictionary<E_WeaponType, WeaponBase_4v4>();
    //武器模型map
    public Dictionary<E_WeaponType, WeaponModel_4v4> m_WeaponModelMap = new Dictionary<E_WeaponType, WeaponModel_4v4>();
    //武器模型MAP
    public Dictionary<int, WeaponModel_4v4> m_WeaponBaseMap = new Dictionary<int, WeaponModel_4v4>();

    protected override void Awake()
    {
        base.Awake();
        init();
    }

    /// <summary>
    /// 根据类型建立 类型 武器对象值对
    /// </summary>
    public void init()
    {
        // Null entries are skipped. Dictionary.Add throws on a second entry with the same
        // m_WeaponType, which ends init before the model map is built.
        if (m_WeaponKu != null)
        {
            for (int i = 0; i < m_WeaponKu.Length; i++)
            {
                WeaponBase_4v4 weaponBase = m_WeaponKu[i];
                if (weaponBase == null)
                {
                    continue;
                }
                m_WeaponTypeMap.Add(weaponBase.m_WeaponType, weaponBase);
            }
        }

        // A null model array returns early and leaves m_WeaponModelMap empty, so every
        // CreateWeaponModel call then logs and returns null.
        if (m_WeaponModel == null)
        {
            return;
        }
        for (int i = 0; i < m_WeaponModel.Length; i++)
        {
            WeaponModel_4v4 weaponModel = m_WeaponModel[i];
            if (weaponModel == null)
            {
                continue;
            }
            m_WeaponModelMap.Add(weaponModel.m_WeaponType, weaponModel);
        }
    }


    /// <summary>
    /// 根据类型查询武器
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public WeaponBase_4v4 FindWeaponByType(E_WeaponType type)
    {
        WeaponBase_4v4 weaponBase;
        m_WeaponTypeMap.TryGetValue(type, out weaponBase);
        return weaponBase;
    }

    /// <summary>
    /// 根据类型查询武器模型
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public WeaponModel_4v4 FindWeaponModelByType(E_WeaponType type)
    {
        WeaponModel_4v4 weaponModel;
        m_WeaponModelMap.TryGetValue(type, out weaponModel);
        return weaponModel;
    }

    public WeaponModel_4v4 CreateWeaponModel(int uuid,E_WeaponType _WeaponType, Vector3 vector, Quaternion quaternion)
    {
        WeaponModel_4v4 weaponModel = FindWeaponModelByType(_WeaponType);
        if (weaponModel == null)
        {
            logMgr.log(" error WeaponBase createWeaponModel  " + _WeaponType);
            return null;
        }
        // The clone gets its uuid, then a network index from the same uuid, then Init, so the sync
        // object is indexed before it initialises. Only after that is it registered for
        // FindWeaponModelById.
        WeaponModel_4v4 weaponModel2 = GameObject.Instantiate(weaponModel, vector, quaternion);
        weaponModel2.m_uuid = uuid;
        NetworkSyncObject_4v4 networkSynco = weaponModel2.gameObject.FetchComponent<NetworkSyncObject_4v4>();
		networkSynco.InitNetworkIndex(uuid);
		networkSynco.Init ();
        AddWeaponModel(weaponModel2);
        return weaponModel2;
    }


    public void AddWeaponModel(WeaponModel_4v4 weaponBase)
    {
        m_WeaponBaseMap.TryAdd(weaponBase.m_uuid, weaponBase);

    }

    /// <summary>
    /// 删除武器对象
    /// </summary>
    /// <param name="weaponBase"></param>
    /// <param name="destroy"></param>
    public void DeleteWeapon(WeaponModel_4v4 weaponBase,bool destroy = true)
    {
        // The entry is removed even when destroy is false, so the caller keeps the GameObject but
        // can no longer find it by uuid.
        if (this.m_WeaponBaseMap.ContainsKey(weaponBase.m_uuid))
        {
            m_WeaponBaseMap.Remove(weaponBase.m_uuid);
        }
        if (destroy)
        {
            // DestroyImmediate removes the GameObject at once rather than at frame end.
            GameObject.DestroyImmediate(weaponBase.gameObject);
        }
   
    }

    /// <summary>
    /// 删除所有的武器
    /// </summary>
    public void deleteAllWeapon()
    {
        // Each model's destroy count is started and m__DestroyTimer is overwritten; the map itself
        // is not cleared here.
        foreach (var item in m_WeaponBaseMap.Values)
        {
            item.StartDestroyCount();
            item.m__DestroyTimer = 10000000;
        }
    }

    /// <summary>
    /// 根据uuid 查找对象
    /// </summary>
    /// <param name="uuid"></param>
    /// <returns></returns>
    public WeaponModel_4v4 FindWeaponModelById(int uuid)
    {
        WeaponModel_4v4 weaponModel;
        m_WeaponBaseMap.TryGetValue(uuid, out weaponModel);
        return weaponModel;
    }
}
