/// <summary>
/// 场景控制基类：ScenesMgr 在场景加载后 init，每帧 loop，切走前 shutdown。
/// </summary>
public class BaseScene
{
    public E_SceneType _sceneType = E_SceneType.e_NoneSence;

    public virtual void init()
    {
    }

    public virtual void initUI()
    {
    }

    public virtual void shutdown()
    {
    }

    public virtual void loop()
    {
    }
}
