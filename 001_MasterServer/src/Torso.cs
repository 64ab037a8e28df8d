using UnityEngine;

/// <summary>
/// 布娃娃躯干标记
/// </summary>
public class Torso : MonoBehaviour
{
}
