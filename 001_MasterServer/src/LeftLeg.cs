using UnityEngine;

/// <summary>
/// 布娃娃左腿标记
/// </summary>
public class LeftLeg : MonoBehaviour
{
}
