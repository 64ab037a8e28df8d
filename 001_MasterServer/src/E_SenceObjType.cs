/// <summary>
/// 场景物体类型; 网络上以int传, 气球固定写1 (clientMsgCreateOBj), 其他值(火球等)由场景配置
/// </summary>
public enum E_SenceObjType
{
    Balloon = 1,
}
