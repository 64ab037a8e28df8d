using System;
using UnityEngine;

/// <summary>
/// 按类名给物体加脚本（资源里的特效预制体上没有挂脚本）
/// </summary>
public static class AssetBundleMgr
{
    public static void AddComponent(GameObject obj, string typeName)
    {
        if (obj == null) return;
        Type type = typeof(AssetBundleMgr).Assembly.GetType(typeName);
        if (type == null || !typeof(Component).IsAssignableFrom(type))
        {
            Debug.LogError("AssetBundleMgr.AddComponent: no component " + typeName);
            return;
        }
        if (obj.GetComponent(type) == null)
        {
            obj.AddComponent(type);
        }
    }
}
