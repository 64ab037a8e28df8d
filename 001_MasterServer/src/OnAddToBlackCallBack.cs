/// <summary>
/// 加入黑名单的回调（PromptBtn）
/// </summary>
public delegate void OnAddToBlackCallBack(string id, string level, string name);
