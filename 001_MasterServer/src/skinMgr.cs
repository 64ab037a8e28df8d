/*
 * A lazily created singleton holding skin configuration, filled by InitData from two JSON files in
 * StreamingAssets. One file gives a map from skin name to color name to SkinInfo paths. The other
 * gives a list of SkinData that is also indexed by name. Lookups accept a color either by name or
 * by its position in the list GetAllColor returns. UnLockSkin marks a skin bought, records that
 * state in DataMgr's saved state map, reapplies the map to the list and saves.
 */
using System.Collections.Generic;
using UnityEngine;

class skinMgr
{
    /// <summary>
    /// Outer key is the skin name, inner key the color name.
    /// </summary>
    public Dictionary<string, Dictionary<string, SkinInfo>> m_SkinMap = new Dictionary<string, Dictionary<string, SkinInfo>>();

    //小界面的相关产品数据
    public Dictionary<string, SkinData> m_skin = new Dictionary<string, SkinData>();


    private static skinMgr g_skinMgr;

    public int guoqing;

    /// <summary>
    /// Static and replaced by each parse, so every user of the list sees the latest load.
    /// </summary>
    public static List<SkinData> skinDatas = new List<SkinData>();

    #region UI显示初始化
    public static skinMgr getMe()
    {
        if (g_skinMgr == null)
        {
            g_skinMgr = new skinMgr();
        }

        return g_skinMgr;
    }
    #endregion

    public void InitData()
    {
        ParseAll();
        // m_skin is never cleared, so a duplicate skinName in the file makes Add throw.
        ParseSkinDatas();
    }

    //整体皮肤数据
    void ParseAll()
    {
        string json = IOHelper.LoadJson(Application.streamingAssetsPath + "/JsonData/pifu_config.json");
        m_SkinMap = LitJson.JsonMapper.ToObject<Dictionary<string, Dictionary<string, SkinInfo>>>(json);
    }

    void ParseSkinDatas()
    {
        string json = IOHelper.LoadJson(Application.streamingAssetsPath + "/JsonData/pifu2_config.json");
        skinDatas = LitJson.JsonMapper.ToObject<List<SkinData>>(json);
        for (int i = 0; i < skinDatas.Count; i++)
        {
            m_skin.Add(skinDatas[i].skinName, skinDatas[i]);
        }
    }

    /// <summary>
    /// 获取单个皮肤的数据
    /// </summary>
    /// <param name="skinName"></param>
    /// <param name="color"></param>
    /// <returns></returns>
    SkinInfo GetSkinPath_Other(string skinName, string color)
    {
        Dictionary<string, SkinInfo> dic;

        // The if body is empty: an unknown skin leaves dic null, and the method then returns null.
        if (m_SkinMap.TryGetValue(skinName, out dic))
        {

        }


        SkinInfo info;
        if (dic != null)
            if (dic.TryGetValue(color, out info))
            {
                return info;
            }
        return null;
    }

    public string GetHeadIcon(string skinName, string color)
    {
        // A null SkinInfo for an unknown skin or color makes the member access throw; the other
        // getters behave the same way.
        return GetSkinPath_Other(skinName, color).HeadIcon;
    }
    public string GetHeadIcon(string skinName, int color)
    {
        List<string> colorList = GetAllColor(skinName);
        // Example: color 1 picks the second name in GetAllColor's list; an index outside the list
        // throws.
        string colorString = colorList[color];
        return GetSkinPath_Other(skinName, colorString).HeadIcon;
    }

    public string GetSkinImage(string skinName, string color)
    {
        return GetSkinPath_Other(skinName, color).SkinImage;
    }
    public string GetSkinImage(string skinName, int color)
    {
        List<string> colorList = GetAllColor(skinName);
        string colorString = colorList[color];
        return GetSkinPath_Other(skinName, colorString).SkinImage;
    }


    public string GetPrefabPath(string skinName, string color)
    {
        return GetSkinPath_Other(skinName, color).PrefabPath;
    }
    public string GetPrefabPath(string skinName, int color)
    {
        List<string> colorList = GetAllColor(skinName);
        string colorString = colorList[color];
        return GetSkinPath_Other(skinName, colorString).PrefabPath;
    }

    public List<string> GetAllColor(string skinName)
    {
        List<string> colorList = new List<string>();

        // Unlike GetSkinPath_Other, the indexer throws for an unknown skin name instead of
        // returning null.
        Dictionary<string, SkinInfo> subDic = m_SkinMap[skinName];
        foreach (var item in subDic)
        {
            colorList.Add(item.Key);
        }

        return colorList;
    }



    /// <summary>
    /// 更新数据
    /// </summary>
    public void UpdateSkinList()
    {
        //更新最下面的滚动皮肤列表
        foreach (var item in DataMgr.getMe().m_Data.m_Skin_SkinStateMap)
        {
            // Every SkinData whose name matches a saved entry takes that state; skins with no
            // saved entry keep their current state.
            for (int i = 0; i < skinDatas.Count; i++)
            {
                if (item.Key == skinDatas[i].skinName)
                {
                    skinDatas[i].SkinState = item.Value;
                }
            }
        }
    }

    /// <summary>
    /// 解锁造型
    /// </summary>
    /// <param name="_id"></param>
    public void UnLockSkin(int _id)
    {
        // _id is used as a position in skinDatas, not matched against SkinData.id.
        skinDatas[_id].SkinState = SkinState.e_GouMai;
        string skinKey = skinDatas[_id].skinName;

        //购买的造型装换成SkinState.e_GouMai
        //将这个状态保存到本地
        DataMgr.getMe().m_Data.m_Skin_SkinStateMap.AddOrReplace(skinKey, SkinState.e_GouMai);
        //更新本地造型数据
        UpdateSkinList();
        // The updated state map is saved after it has been reapplied to the list.
        DataMgr.getMe().SaveData();
    }
}
