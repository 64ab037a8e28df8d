using UnityEngine;

/// <summary>
/// 布娃娃右上臂标记（关节动画、体型参数用）
/// </summary>
public class RightArm : MonoBehaviour
{
}
