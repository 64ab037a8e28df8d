/// <summary>
/// 删除好友的回调（PromptBtn）
/// </summary>
public delegate void OnDeleteFriendCallBack(string id);
