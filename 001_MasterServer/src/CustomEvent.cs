/// <summary>
/// 无参回调（ObjectHealth 的受伤、死亡事件）
/// </summary>
public delegate void CustomEvent();
