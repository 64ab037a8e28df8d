/// <summary>
/// 定时器回调（TimerMgr.CreateTimer）
/// </summary>
public delegate void TimerHandler();
