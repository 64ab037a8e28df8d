/// <summary>
/// 皮肤一种颜色的资源路径 (pifu_config.json)
/// </summary>
public class SkinInfo
{
    public string HeadIcon;
    public string SkinImage;
    public string PrefabPath;
}
