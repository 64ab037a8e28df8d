using UnityEngine;
using System;

/// <summary>
/// Spawn存储对象
/// </summary>
[Serializable]
public class SpawnedSyncableObjects : SerializableDictionary<long, NetworkSyncObject> { }
