/// <summary>
/// 场景类型（ScenesMgr）
/// </summary>
public enum E_SceneType
{
    e_NoneSence = 0,
    e_home_scene,
    e_FightRoom,
    e_4v4FightRoom,
}
