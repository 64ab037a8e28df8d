using UnityEngine;

/// <summary>
/// 布娃娃左上臂标记（关节动画、体型参数用）
/// </summary>
public class LeftArm : MonoBehaviour
{
}
