/// <summary>
/// 提示框取消按钮的回调（PromptBtn_no）
/// </summary>
public delegate void OnPromptBtnback_no();
