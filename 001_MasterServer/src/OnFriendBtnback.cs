/// <summary>
/// 同意加好友的回调（PromptBtn）
/// </summary>
public delegate void OnFriendBtnback(string id, string level, string name);
