/// <summary>
/// 角色行为事件（BehaviorControl 的前后转向回调）
/// </summary>
public delegate void BehaviorEvent();
