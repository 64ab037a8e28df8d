using UnityEngine;

/// <summary>
/// 布娃娃脖子标记
/// </summary>
public class Neck : MonoBehaviour
{
}
