/// <summary>
/// 提示框2确定按钮的回调（promptBtn2）
/// </summary>
public delegate void OnPrompt2Btnback();
