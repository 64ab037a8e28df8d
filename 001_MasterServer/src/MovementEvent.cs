/// <summary>
/// 移动事件：C_Movement 向前/向后移动时调用（朝向翻转等）
/// </summary>
public delegate void MovementEvent();
