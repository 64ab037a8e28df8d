/*
 * Persistent singleton that keeps the scene's syncable objects in a map keyed by id and pumps
 * clientMsgMgr each frame. It also applies room-wide actions to every player in pClientRoomMgr's
 * map. On a scene change it first drops map entries whose objects were destroyed, then scans the
 * scene for NetworkSyncObject components, numbering each from its GameObject name and adding
 * weapons to WeaponMgr. ResetNetWorkSyncObj destroys mapped objects whose ids are absent from
 * m_PserverSyncObject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class NetWorkplayerManager : Singleton<NetWorkplayerManager> {


	public bool m_IsSetHuangguan;

	public List<FallTrans> m_WeaponFallTransInCurSence = new List<FallTrans> ();
	//当前场景可以同步的对象

	public SpawnedSyncableObjects m_SyncableObjectsInCurSence = new SpawnedSyncableObjects();

	[HideInInspector]
	public List<long> m_PserverSyncObject = new List<long> ();

	protected override void Awake ()
	{
		base.Awake ();
		// Survives scene loads, so the map and message pumping carry across scenes.
		MonoBehaviour.DontDestroyOnLoad (this);
	}

	void Update ()
	{
		clientMsgMgr.getMe().Update();
	}

	public void ChangeSenceResertObject () {

		// Stale entries are removed before the new scene's objects are initialised.
		ClearNetSyncableObject ();

		GetSenceSyncObject ();
	}

	//获取场景上可同步的对象
	public void GetSenceSyncObject()
	{

		NetworkSyncObject[] syncableObjects = UnityEngine.Object.FindObjectsOfType <NetworkSyncObject>();
		
		for(ushort i = 0; i < syncableObjects.Length; i++)
		{
		

			try{

				// The name must parse as an integer, so "1024" gives 1024. A non-numeric name
				// throws; the exception is logged against that object and the loop goes on.
				syncableObjects[i].m_Index = (int)Convert.ToInt64( syncableObjects[i].gameObject.name);
				syncableObjects[i].Init();
				
				WeaponBase weaponBase = syncableObjects[i].GetComponent<WeaponBase>();
				
				if (weaponBase) {

					weaponBase.m_uuid = syncableObjects[i].m_Index;

					WeaponMgr.getMe().AddWeapon(weaponBase);
				}
			}
			catch(Exception e){
				Debug.LogException(e, syncableObjects[i]);
				
			}

		}
	}

	public void AddSyncableObject(Int32 index, NetworkSyncObject syncObject)
	{

		// A second add with the same index replaces the earlier object.
		m_SyncableObjectsInCurSence.AddOrReplace (index, syncObject);
	}
	
	public NetworkSyncObject GetNetSyncableObjectByID (long uuid) {
		NetworkSyncObject syncObj;
		
		// When the id is missing, TryGetValue leaves syncObj at its default, so null is returned.
		m_SyncableObjectsInCurSence.TryGetValue (uuid, out syncObj);
		
		return syncObj;
	} 
	
	public void ClearNetSyncableObject () {

		// ToList copies the entries so removing during the loop is allowed; !current.Value uses
		// Unity's check for destroyed objects.
		foreach (KeyValuePair<long, NetworkSyncObject> current in m_SyncableObjectsInCurSence.ToList ()) {
			if (!current.Value) {
				//存在被销毁的武器
				m_SyncableObjectsInCurSence.Remove(current.Key);
			}
		}
		
	}
	
	public bool RemoveNetSyncableObject (long uuid) {
		
		// Returns whether an entry was actually removed.
		if (m_SyncableObjectsInCurSence.ContainsKey (uuid)) {
			m_SyncableObjectsInCurSence.Remove (uuid);
			return true;
		}
		return false;
	}

	public void DisableAllPlayer ()
	{
		for (int i = 0; i < Singleton<pClientRoomMgr>.Instance.m_roomplayerMap.Count; i++) {

			Singleton<pClientRoomMgr>.Instance.m_roomplayerMap.getDataByIndex(i).m_PlayerDisable.DisablePlayer();
		}
	}

	public void EnableAllPlayer ()
	{
		for (int i = 0; i < Singleton<pClientRoomMgr>.Instance.m_roomplayerMap.Count; i++) {

			Singleton<pClientRoomMgr>.Instance.m_roomplayerMap.getDataByIndex(i).m_PlayerDisable.EnablePlayer();
		}
	}

	public void SetHuangguan ()
	{
		// The crown shows for the player whose id matches and hides for all others; null entries
		// are skipped. A match also clears m_IsSetHuangguan.
		int huangguanid = pClientMsgHuangguan.getMe().m_huangguan_playid;

		for (int i = 0; i < Singleton<pClientRoomMgr>.getMe().m_roomplayerMap.Count; i++) {

			player p = Singleton<pClientRoomMgr>.getMe().m_roomplayerMap.getDataByIndex(i);

			if(p == null)
				continue;

			if(p.m_playid == huangguanid){
				p.m_CharactorNameShow.ShowHideHuangguang(true);
				m_IsSetHuangguan = false;
			}else{
				p.m_CharactorNameShow.ShowHideHuangguang(false);
			}
		}


		// The room UI is updated only when it exists.
		if (ui_fightRoom.getMe () != null) {
			ui_fightRoom.getMe ().gameObject.GetComponent<roomUIMgr> ().HideShowHuangguan (huangguanid);
		}



	 }


	public void ResetNetWorkSyncObj ()
	{
		// Destroys the game objects but leaves their entries in the map.
		foreach (KeyValuePair<long, NetworkSyncObject> current in Singleton<NetWorkplayerManager>.Instance.m_SyncableObjectsInCurSence) {
			
			if (!m_PserverSyncObject.Contains (current.Key)) {
				
				MonoBehaviour.Destroy (current.Value.gameObject);
				
			}
		}
	}
}
