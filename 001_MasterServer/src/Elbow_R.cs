using UnityEngine;

/// <summary>
/// 辅助骨骼右肘标记
/// </summary>
public class Elbow_R : MonoBehaviour
{
}
