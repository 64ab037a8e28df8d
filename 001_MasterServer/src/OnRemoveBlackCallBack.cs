/// <summary>
/// 移出黑名单的回调（PromptBtn）
/// </summary>
public delegate void OnRemoveBlackCallBack(string id);
