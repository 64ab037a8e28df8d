/// <summary>
/// 地图格子类型
/// </summary>
public enum TileType
{
    Empty,      // 空
    Wall,       // 可被炸掉的墙
}
