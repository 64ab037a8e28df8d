using UnityEngine;

/// <summary>
/// 布娃娃胯部标记（按类型找到胯部刚体）
/// </summary>
public class Hip : MonoBehaviour
{
}
