using UnityEngine;

/// <summary>
/// 辅助骨骼左上臂标记（体型重置时设置质量）
/// </summary>
public class Arm_L : MonoBehaviour
{
}
