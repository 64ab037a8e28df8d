/*
 * A lazily created singleton that loads two JSON lists from StreamingAssets. It pairs them by
 * position into a map from icon path to profile image path, and into a reverse map. InitIconData
 * must run before Icon clicks or InitRandomIconPath look up map.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class IconDataMgr
{
    private static IconDataMgr g_IconDataMgr;

    public List<IconData> icons = new List<IconData>();
    public List<InfoIconData> iconInfo = new List<InfoIconData>();
    public string InitIconPath;
    
    /// <summary>
    /// key=Jsonicon图片地址;value=人物资料真正的图片地址
    /// </summary>
    public Dictionary<string, string> map = new Dictionary<string, string>();
    /// <summary>
    /// key=人物资料真正的图片地址；value=Jsonicon图片地址
    /// </summary>
    public Dictionary<string, string> _map_yuan_fang = new Dictionary<string, string>();

    public static IconDataMgr getMe()
    {
        if (g_IconDataMgr == null)
        {
            g_IconDataMgr = new IconDataMgr();
        }
        return g_IconDataMgr;
    }
    public void InitIconData()
    {
        string Icondata = IOHelper.LoadJson(Application.streamingAssetsPath + "/JsonData/IconData.json");
        icons = JsonMapper.ToObject<List<IconData>>(Icondata);
        string infoicondata = IOHelper.LoadJson(Application.streamingAssetsPath + "/JsonData/InfoIconData.json"); ;
        iconInfo = JsonMapper.ToObject<List<InfoIconData>>(infoicondata);
        // Entry i of each file is paired with entry i of the other, so InfoIconData.json needs at
        // least as many entries as IconData.json. A repeated path, or a second call, makes
        // Dictionary.Add throw.
        for (int i = 0; i < icons.Count; i++)
        {
            map.Add(icons[i].IconPath, iconInfo[i].InfoIconPath);
        }
        for (int i = 0; i < icons.Count; i++)
        {
            _map_yuan_fang.Add(iconInfo[i].InfoIconPath, icons[i].IconPath);
        }
    }
    public string InitRandomIconPath()
    {
        // Random.Range with ints excludes the upper bound, so this yields 0 to 3 and needs at
        // least four icons.
        DataMgr.getMe().m_Data.m_SelectIconBorderIndex = UnityEngine.Random.Range(0, 4);
        return map[icons[DataMgr.getMe().m_Data.m_SelectIconBorderIndex].IconPath];
    }

}
