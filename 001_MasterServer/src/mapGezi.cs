/// <summary>
/// Holds one map grid cell's coordinates, type, hit points, world position and radius.
/// </summary>
public class mapGezi
{
    public int x = 0;
    public int y = 0;
    public TileType type;       // 格子类型
    public int hp = 10;                       // 血量
    public UnityEngine.Vector3 position = new UnityEngine.Vector3(0, 0, 0);
    public float r = 1;
   
    public mapGezi()
    {

    }
}
