/*
 * Bundles one 4v4 hit's attacker, weapon, damage, force direction, force size and struck rigidbody
 * index.
 */
using UnityEngine;

/// <summary>
/// 4v4 一次伤害：攻击者 id、攻击物类型、武器、伤害、受力方向与大小、被击中的刚体序号
/// （调用处不初始化就逐个字段赋值，字段只能是这七个）
/// </summary>
public struct DamageForce_4v4
{
    public E_AttackObjType AttackObjType;
    public int playerid;
    public E_WeaponType weaponType;
    public int damage;
    public Vector3 ForceDir;
    public int index;
    public float ForceSize;
}
