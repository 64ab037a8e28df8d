/*
 * Schedules a GameObject's destruction after a whole number of seconds, and ignores null.
 */
using UnityEngine;

/// <summary>
/// 延时销毁物体
/// </summary>
public static class DestroyOn
{
    public static void DestroyOnTime(GameObject obj, int time)
    {
        if (obj == null) return;
        Object.Destroy(obj, time);
    }
}
