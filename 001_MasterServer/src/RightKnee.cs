using UnityEngine;

/// <summary>
/// 布娃娃右膝标记（踢腿伤害、落地检测）
/// </summary>
public class RightKnee : MonoBehaviour
{
}
