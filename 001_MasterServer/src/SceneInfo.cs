/// <summary>
/// 场景序列里的一个场景
/// </summary>
[System.Serializable]
public class SceneInfo
{
    public string SceneName;
    public bool IsUseScene;
}
