/*
 * Switches Unity scenes and owns the BaseScene that drives the active scene. chanageScene shuts
 * down the current BaseScene, records the new type and callback, and starts an async load.
 * OnSceneLoaded, hooked to SceneManager.sceneLoaded, builds the matching BaseScene, calls init and
 * fires the callback once. Between these two steps, getCurScene returns null while getCurSceneType
 * already reports the new type. Update forwards each frame to the scene's loop.
 */
using UnityEngine.SceneManagement;

/// <summary>
/// 切换场景：chanageScene 关掉当前场景控制、加载 Unity 场景，加载完成后建立该类型的场景控制（init）再调回调。
/// 场景类型在调用时就改为新的类型。自身 DontDestroyOnLoad。
/// </summary>
public class ScenesMgr : Singleton<ScenesMgr>
{
    E_SceneType m_curSceneType = E_SceneType.e_NoneSence;
    BaseScene m_curScene = null;

    bool m_loading = false;
    E_SceneType m_loadingType;
    OnLoadSceneCallback m_callback;

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    public void chanageScene(string tag, string sceneName, E_SceneType sceneType, OnLoadSceneCallback callback = null)
    {
        logMgr.log("切换场景 " + tag + " : " + sceneName);
        if (m_curScene != null)
        {
            m_curScene.shutdown();
            m_curScene = null;
        }
        m_curSceneType = sceneType;
        // Home 的物体（大厅角色）在加载时就按模式选皮肤：回大厅先回到 Home 模式
        if (sceneType == E_SceneType.e_home_scene) FindObjectOfType<xj_GameManager>()?.ChangeMode(GameMode.Home);
        m_loadingType = sceneType;
        m_callback = callback;
        m_loading = true;
        SceneManager.LoadSceneAsync(sceneName);
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Scene loads not started through chanageScene leave m_loading false and are ignored.
        if (!m_loading) return;
        m_loading = false;
        m_curScene = createScene(m_loadingType);
        m_curScene.init();
        // The field is cleared before the call, so a chanageScene made from inside the callback
        // keeps its own new callback.
        OnLoadSceneCallback callback = m_callback;
        m_callback = null;
        if (callback != null)
        {
            callback();
        }
    }

    BaseScene createScene(E_SceneType sceneType)
    {
        switch (sceneType)
        {
            case E_SceneType.e_FightRoom:
                return new fightScene();
            case E_SceneType.e_4v4FightRoom:
                return new M4v4Scene();
            // Any other type, home included, gets a NoneScene.
            default:
                return new NoneScene();
        }
    }

    void Update()
    {
        if (m_curScene != null)
        {
            m_curScene.loop();
        }
    }

    public BaseScene getCurScene()
    {
        return m_curScene;
    }

    public E_SceneType getCurSceneType()
    {
        return m_curSceneType;
    }
}
