using UnityEngine;

/// <summary>
/// 辅助骨骼左手标记
/// </summary>
public class Hand_L : MonoBehaviour
{
}
