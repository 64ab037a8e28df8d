/// <summary>
/// 加好友的回调（PromptBtn）
/// </summary>
public delegate void OnAddFriendCallBack(string id);
