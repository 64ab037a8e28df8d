using UnityEngine;

/// <summary>
/// 辅助骨骼右手标记
/// </summary>
public class Hand_R : MonoBehaviour
{
}
