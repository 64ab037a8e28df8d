/*
 * Singleton registry of network-synced scene objects keyed by int index. On Awake it finds every
 * NetworkSyncObject_4v4 in the scene and initialises each one from its GameObject name. Objects
 * are added with AddSyncableObject, then looked up and removed by index. ResetNetWorkSyncObj
 * destroys the registered GameObjects whose keys are not listed in m_PserverSyncObject.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class NetObjMgr_4v4 :Singleton<NetObjMgr_4v4>
{
    public Dictionary<int, NetworkSyncObject_4v4> m_SyncableObjectsInCurSence = new Dictionary<int, NetworkSyncObject_4v4>();

	[HideInInspector]
	public List<int> m_PserverSyncObject = new List<int> ();

    protected override void Awake()
    {
        base.Awake();
        GetSenceSyncObject();
    }

    public void Shutdown()
    {
        // Swaps in a fresh empty dictionary instead of clearing the existing one.
        m_SyncableObjectsInCurSence = new Dictionary<int, NetworkSyncObject_4v4>();
    }
    /// <summary>
    /// 获取场景中同步对象
    /// </summary>
    public void GetSenceSyncObject()
    {
        NetworkSyncObject_4v4[] syncObjs = FindObjectsOfType<NetworkSyncObject_4v4>();
        for (ushort iIndex = 0; iIndex < syncObjs.Length; iIndex++)
        {
            try
            {
                // The GameObject name must parse as a 64-bit integer, e.g. "1024". A name that
                // fails to parse throws before Init runs; the exception is logged against that
                // object and the loop moves on to the next one.
                syncObjs[iIndex].InitNetworkIndex(Convert.ToInt64(syncObjs[iIndex].gameObject.name));
				syncObjs[iIndex].Init();
            }
            catch(Exception e) { Debug.LogException(e, syncObjs[iIndex]); }
        }
    }

    /// <summary>
    /// 增加同步对象
    /// </summary>
    /// <param name="index">序列号</param>
    /// <param name="syncObject">同步对象</param>
    public void AddSyncableObject(int index, NetworkSyncObject_4v4 syncObject)
    {
        m_SyncableObjectsInCurSence.AddOrReplace(index, syncObject);
    }



    /// <summary>
    /// 根据序列ID获取单个同步对象
    /// </summary>
    /// <param name="uuid"></param>
    /// <returns></returns>
    public NetworkSyncObject_4v4 GetNetSyncableObjectByID(int uuid)
    {
        NetworkSyncObject_4v4 op;
        m_SyncableObjectsInCurSence.TryGetValue(uuid, out op);
        return op;
    }


    /// <summary>
    /// 移除某个同步对象
    /// </summary>
    /// <param name="uuid"></param>
    /// <returns></returns>
    public bool RemoveNetSyncableObject(int uuid)
    {
        if (m_SyncableObjectsInCurSence.ContainsKey(uuid))
        {
            m_SyncableObjectsInCurSence.Remove(uuid);
            return true;
        }
        return false;
    }


    /// <summary>
    /// 清空所有房间网络对象(除了服务器自己创建的)
    /// </summary>
    public void ResetNetWorkSyncObj()
    {
        // Only the GameObjects are destroyed here. Their dictionary entries stay until
        // RemoveNetSyncableObject or Shutdown.
        foreach (KeyValuePair<int, NetworkSyncObject_4v4> kvp in m_SyncableObjectsInCurSence)
        {
			if (!m_PserverSyncObject.Contains (kvp.Key)) {
				GameObject.Destroy(kvp.Value.gameObject);
			}
        }
    }
}
