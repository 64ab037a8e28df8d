using UnityEngine;

/// <summary>
/// 布娃娃左肘标记（出拳伤害按肘/手计算）
/// </summary>
public class LeftElbow : MonoBehaviour
{
}
