using UnityEngine;

/// <summary>
/// 布娃娃左手标记
/// </summary>
public class LeftHand : MonoBehaviour
{
}
