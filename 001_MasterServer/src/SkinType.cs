/// <summary>
/// 皮肤类型; pifu2_config.json 里以int存, 0为普通皮肤(可用金币购买)
/// </summary>
public enum SkinType
{
    FirstFlush = 1,     //首充
    TimeLimit = 2,      //限时
    Promotion = 3,      //推广
    Advertising = 4,    //看广告
}
