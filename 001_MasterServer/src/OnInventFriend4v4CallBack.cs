/// <summary>
/// 接受好友 4v4 邀请进房间的回调（PromptBtn）
/// </summary>
public delegate void OnInventFriend4v4CallBack(string roomid, string scret);
