/*
 * A persistent singleton that maps each E_SenceObjType to a template taken from m_SenceObjKu and
 * tracks spawned scene objects by uuid. CreateObj clones the template, stamps it with the uuid and
 * type, initialises its NetworkSyncObject with the uuid, and registers it. SenceObj.OnDestroy
 * later unregisters it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SenceObjManager : Singleton<SenceObjManager>
{
    public GameObject[] m_SenceObjKu;

  
    public Dictionary<E_SenceObjType, SenceObj> m_SenceObjTypeMap = new Dictionary<E_SenceObjType, SenceObj>();
    public Dictionary<long, SenceObj> m_SenceObjMap = new Dictionary<long, SenceObj>();

    protected override void Awake()
    {

        base.Awake();
        // Survives scene loads, so both maps persist between scenes.
        DontDestroyOnLoad(gameObject);
        Init();

    }

    public void Init()
    {
        if (m_SenceObjKu == null)
        {
            return;
        }
        for (int i = 0; i < m_SenceObjKu.Length; i++)
        {
            GameObject tmp = m_SenceObjKu[i];
            if (tmp == null)
            {
                continue;
            }
            SenceObj Sco = tmp.GetComponent<SenceObj>();
            if (Sco == null)
            {
                continue;
            }
            // Dictionary.Add throws on a repeated type, so each type may appear only once in
            // m_SenceObjKu.
            m_SenceObjTypeMap.Add(Sco.m_SenceObjType, Sco);
        }
    }

    public SenceObj FindSenceObjByType(E_SenceObjType type)
    {
        SenceObj resault = null;
        // Returns null when no template exists for the type.
        m_SenceObjTypeMap.TryGetValue(type, out resault);
        return resault;
    }

    public SenceObj CreateObj(long uuid,E_SenceObjType _SenceObjType, Vector3 vector, Quaternion quaternion)
    {
        SenceObj senceObj = FindSenceObjByType(_SenceObjType);

        if (senceObj == null)
        {
            logMgr.log(" error SenceObj CreateObj  " + _SenceObjType);
            return null;
        }
        
        GameObject mobj = GameObject.Instantiate(senceObj.gameObject, vector, quaternion) as GameObject;

        SenceObj sco = mobj.GetComponent<SenceObj>();
        sco.m_uuid = uuid;
        sco.m_SenceObjType = _SenceObjType;

        NetworkSyncObject conn = mobj.FetchComponent<NetworkSyncObject>();
        conn.InitNetworkIndex(uuid);
        conn.Init();
        SenceObjManager.getMe().AddSenceObj(sco);
        return sco;
    }


  

    public void AddSenceObj(SenceObj senceObj)
    {
        // Dictionary.Add throws if the uuid is already registered, so uuids passed to CreateObj
        // must be unique.
        m_SenceObjMap.Add(senceObj.m_uuid, senceObj);
    }

    public SenceObj FindSenceObjById(long uuid)
    {
        SenceObj resault = null;
        m_SenceObjMap.TryGetValue(uuid, out resault);
        return resault;
    }

    public void DeleteSenceObj(SenceObj senceObj)
    {
        // Objects that were never registered are ignored.
        if (m_SenceObjMap.ContainsKey(senceObj.m_uuid))
        {
            m_SenceObjMap.Remove(senceObj.m_uuid);
        }
    }

}
