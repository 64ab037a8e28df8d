using UnityEngine;

/// <summary>
/// 布娃娃右肘标记（出拳伤害按肘/手计算）
/// </summary>
public class RightElbow : MonoBehaviour
{
}
