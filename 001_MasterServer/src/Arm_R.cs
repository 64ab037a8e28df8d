using UnityEngine;

/// <summary>
/// 辅助骨骼右上臂标记
/// </summary>
public class Arm_R : MonoBehaviour
{
}
