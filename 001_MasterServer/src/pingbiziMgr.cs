using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
/// <summary>
/// A lazily created singleton that holds a banned-word list loaded with LitJson from key_words.json
/// in StreamingAssets. ShieldKeyWords reads g_itemData directly, so getMe must run before the first
/// call. Each key is swapped, in list order, for the same number of asterisks. For example, a
/// 3-character key becomes "***". Once a key is starred, later keys that overlapped it can no
/// longer match.
/// </summary>
class pingbiziMgr
{
    private static pingbiziMgr g_itemData = null;
    private List<string> keylists =new List<string>();
    public pingbiziMgr()
    { }
    public static pingbiziMgr getMe()
    {
        if (g_itemData == null)
        {
            g_itemData = new pingbiziMgr();
            g_itemData.ParseKeyWord();
        }
        return g_itemData;
    }
    void ParseKeyWord()
    {
        string json = IOHelper.LoadJson(Application.streamingAssetsPath + "/JsonData/key_words.json");
        keylists = LitJson.JsonMapper.ToObject<List<string>>(json); 
    }
    public static string ShieldKeyWords(string s)
    {
        if (s == null|| s == string.Empty)
            return s;
        for (int i = 0; i < g_itemData.keylists.Count; i++)
        {
            string key = g_itemData.keylists[i];

            if (s.Contains(key))
            {
                int size = key.Length;
                string xingxing = string.Empty;
                for (int j = 0; j < size; j++)
                {
                    xingxing += "*";
                }
                // Replace changes every occurrence of the key, not just the first one.
                s = s.Replace(key, xingxing);
            }

        }

        return s;
    }
}
