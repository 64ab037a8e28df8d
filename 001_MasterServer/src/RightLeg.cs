using UnityEngine;

/// <summary>
/// 布娃娃右腿标记
/// </summary>
public class RightLeg : MonoBehaviour
{
}
