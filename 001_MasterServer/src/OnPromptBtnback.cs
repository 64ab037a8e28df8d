/// <summary>
/// 提示框确定按钮的回调（PromptBtn）
/// </summary>
public delegate void OnPromptBtnback();
