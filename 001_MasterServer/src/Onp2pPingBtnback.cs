/// <summary>
/// p2p ping 完成的回调，参数是 ping 值（p2pPing）
/// </summary>
public delegate void Onp2pPingBtnback(long pingnum);
