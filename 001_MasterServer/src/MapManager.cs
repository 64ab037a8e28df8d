/*
 * Chooses which scene is played next. Scenes are grouped in series, each a SceneSeriesClass
 * holding series info and a list of SceneInfo. When the server starts, LoadingMap picks a random
 * enabled series that differs from the current one, falling back to the current one, and fills
 * m_MapList with that series' enabled scene names. GetNextMapName draws and removes a random name
 * and reloads the pool once it is empty, so every scene of a series is drawn once before the next
 * series is chosen.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 场景序列信息
/// </summary>
[System.Serializable]
public class SceneSeriesInfo
{
    /// <summary>
    /// 场景系列名称
    /// </summary>
    public string SceneSeriesName;
    /// <summary>
    /// 是否启用场景系列
    /// </summary>
    public bool IsUseSceneSeries;

}

/// <summary>
/// 场景序列导入类
/// </summary>
[System.Serializable]
public class SceneSeriesClass
{
    /// <summary>
    /// 场景序列信息
    /// </summary>
    public SceneSeriesInfo m_SceneSeriesInfo = new SceneSeriesInfo();
    /// <summary>
    /// 场景信息列表
    /// </summary>
    public List<SceneInfo> m_SceneInfoList = new List<SceneInfo>();
}

/// <summary>
/// 地图管理器
/// </summary>
public class MapManager : Singleton<MapManager>
{

    /// <summary>
    /// 将幻玩家去的场景
    /// </summary>
    [HideInInspector]
    public string m_ChangeMapName;

    /// <summary>
    /// 场景系列
    /// </summary>
    [HideInInspector]
    public SceneSeriesClass m_SceneSeriesClass;


    /// <summary>
    /// Pool of scene names not yet drawn. LoadingMap and AddMap add to it, and GetNextMapName and
    /// RemoveMap take from it.
    /// </summary>
    [HideInInspector]
    public List<string> m_MapList = new List<string>();
    /// <summary>
    /// 地图列表
    /// 完成组序列功能
    /// 场景系列配置设置
    /// 场景系列的设置
    /// </summary>
    [HideInInspector]
    public List<SceneSeriesClass> m_SceneSeries = new List<SceneSeriesClass>();

    private MapManager()
    {
    }

    protected override void Awake()
    {
        base.Awake();
        // Kept across scene loads so that the pool and the current series survive level changes.
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        if (CommonConstants.isServer)
        {
            LoadingMap();
        }
    }
    /// <summary>
    /// 获得下一关的地图名
    /// </summary>
    public string GetNextMapName()
    {
        MapGenerator.seed = Time.time.ToString();
        // Requires a non-empty m_MapList.
        string s = m_MapList[Random.Range(0, m_MapList.Count)];
        m_MapList.Remove(s);

        // Example: with three names in the pool, the third call empties it and loads a new series
        // before returning.
        if (m_MapList.Count == 0)
        {
            LoadingMap();
        }

        return s;
    }

    public void AddMap(string mapname)
    {
        m_MapList.Add(mapname);
    }

    public void RemoveMap(string mapname)
    {
        m_MapList.Remove(mapname);
    }

    /// <summary>
    /// 加载设置的场景
    /// </summary>
    public void LoadingMap()
    {
        SceneSeriesClass sceneSeriesClass = GetRandomSceneSeries();
        // Assigned before the null check, so a failed pick leaves m_SceneSeriesClass null.
        m_SceneSeriesClass = sceneSeriesClass;
        if (sceneSeriesClass == null)
        {
            Debug.LogError("没有可加载场景系列");
            return;
        }

        for (int i = 0; i < sceneSeriesClass.m_SceneInfoList.Count; i++)
        {
            SceneInfo sceneInfo = sceneSeriesClass.m_SceneInfoList[i];
            if (sceneInfo.IsUseScene == false)
            {
                continue;
            }
            AddMap(sceneInfo.SceneName);
        }
        if (m_MapList.Count == 0)
        {
            Debug.LogError("没有可加载场景");
        }
    }

    public SceneSeriesClass GetRandomSceneSeries()
    {
        SceneSeriesClass sceneSeriesClass;
        List<int> iList = new List<int>();
        //放入索引
        for (int i = 0; i < m_SceneSeries.Count; i++)
        {
            iList.Add(i);
        }
        // Each pass picks one of the remaining indices at random and removes it, so every series
        // is tried at most once, in random order.
        for (int i = 0; i < m_SceneSeries.Count; i++)
        {
            int r = Random.Range(0, iList.Count);
            int rindex = iList[r];
            sceneSeriesClass = m_SceneSeries[rindex];
            if (sceneSeriesClass != null && sceneSeriesClass.m_SceneSeriesInfo.IsUseSceneSeries == true && sceneSeriesClass != m_SceneSeriesClass)
            {
                return sceneSeriesClass;
            }
            // Remove works by value here, which is correct because every index appears once.
            iList.Remove(rindex);
        }
        // Falls back to the current series when no other enabled one exists.
        if (m_SceneSeriesClass != null && m_SceneSeriesClass.m_SceneSeriesInfo.IsUseSceneSeries == true)
        {
            return m_SceneSeriesClass;
        }

        return null;
    }
}
