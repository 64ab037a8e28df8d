using UnityEngine;

/// <summary>
/// 辅助骨骼左肘标记
/// </summary>
public class Elbow_L : MonoBehaviour
{
}
