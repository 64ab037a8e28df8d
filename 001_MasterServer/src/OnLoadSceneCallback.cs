/// <summary>
/// 场景加载完成的回调（ScenesMgr.chanageScene）
/// </summary>
public delegate void OnLoadSceneCallback();
