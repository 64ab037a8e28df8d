using UnityEngine;

/// <summary>
/// 循环移动的一个位置点
/// </summary>
[System.Serializable]
public class PointInfo
{
    public Vector3 vec;
    public float time;
}
