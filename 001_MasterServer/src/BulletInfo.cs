/*
 * Carries one bullet's spawn position, rotation, travel direction and id.
 */
using UnityEngine;

/// <summary>
/// 一颗子弹的发射信息
/// </summary>
public struct BulletInfo
{
    public Vector3 Missileposition;
    public Quaternion Missilerotate;
    public Vector3 Direction;
    public int uuid;
}
