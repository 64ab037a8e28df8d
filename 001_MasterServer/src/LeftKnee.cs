using UnityEngine;

/// <summary>
/// 布娃娃左膝标记（踢腿伤害、落地检测）
/// </summary>
public class LeftKnee : MonoBehaviour
{
}
