using UnityEngine;

/// <summary>
/// 资源释放：资源都由 Resources.Load 读取、不来自 AssetBundle，没有要卸载的包，实例化后放掉引用即可。
/// </summary>
public static class ResourceManager
{
    public static void ReleaseAssetBundle(Object res)
    {
    }
}
