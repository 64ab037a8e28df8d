/*
 * One pose sample: a position and three rotations, the same kinds as NetWorkPlayer's m_end
 * targets.
 */
using UnityEngine;

/// <summary>
/// 角色位置同步包：位置、下身旋转、瞄准基础旋转、双手目标旋转
/// </summary>
public struct NetworkPositionPackage
{
    public Vector3 Position;
    public Quaternion Rotation;
    public Quaternion AimBasseRotation;
    public Quaternion TargetRotation;
}
