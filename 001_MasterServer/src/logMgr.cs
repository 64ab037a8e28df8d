using UnityEngine;

/// <summary>
/// 日志：写到 Debug.Log。
/// </summary>
public static class logMgr
{
    public static void log(string str)
    {
        Debug.Log(str);
    }
}
