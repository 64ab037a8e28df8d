/// <summary>
/// 当前游戏模式
/// </summary>
public enum GameMode
{
    Home = 0,
    DaLuanDou = 1,
    M4v4 = 2,
}
