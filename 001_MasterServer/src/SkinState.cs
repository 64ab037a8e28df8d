/// <summary>
/// 皮肤状态; 存档和 pifu2_config.json 里以int存
/// </summary>
public enum SkinState
{
    None = 0,       //未拥有
    e_GouMai = 1,   //已购买
    e_ChuanDai = 2, //穿戴中
}
