/// <summary>
/// 接受好友邀请进房间的回调（PromptBtn）
/// </summary>
public delegate void OnInventFriendCallBack(string roomid, string scret);
