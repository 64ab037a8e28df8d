/// <summary>
/// 兑换成功的回调: 图片路径, 数量
/// </summary>
public delegate void ExchangeHandler(string img, string count);
