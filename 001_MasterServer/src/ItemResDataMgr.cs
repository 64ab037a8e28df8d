/*
 * Loads the item catalog and weapon reward weights from JSON in StreamingAssets and answers
 * lookups on them. Init must run first: it fills the item list, the weight table, and the two
 * reward totals taken from the "Shooter" entry. The item getters scan the list for the first entry
 * matching both type and id. The weapon helpers turn an E_WeaponType into its numeric id under
 * type "weapon" and reuse those getters. The two random draws pick a number below a total and walk
 * the weight table.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
public class itemdata
{
    public string type;
    public string id;
    public string info;
    public int price;
    public string name;
    public string imgpath;
    public string imgpath_fu;
}
/// <summary>
/// One weight-table row, keyed by a weapon name. weight1 and weight2 feed the normal and luxury
/// draws, while All1 and All2 are only read from the "Shooter" row, as the draw totals.
/// </summary>
public class WeaponAwardWi
{
    public string desName;
    public int weight1;
    public int weight2;
    public int All1;
    public int All2;
}
public class ItemResDataMgr
{
    private static ItemResDataMgr g_wd;
    private List<itemdata> items = new List<itemdata>();
    private Dictionary<string, WeaponAwardWi> WeaponAwardWis = new Dictionary<string, WeaponAwardWi>();

    int weightAll1;
    int weightAll2;
    public  static ItemResDataMgr getMe()
    {
        if (g_wd == null)
        {
            g_wd = new ItemResDataMgr();
        }
        return g_wd;
    }
    public void Init()
    {
        string text = IOHelper.LoadJson(Application.streamingAssetsPath + "/JsonData/item_config.json");
        items = JsonMapper.ToObject<List<itemdata>>(text);
        string text2 = IOHelper.LoadJson(Application.streamingAssetsPath + "/JsonData/weapon_config.json");
        WeaponAwardWis = JsonMapper.ToObject<Dictionary<string, WeaponAwardWi>>(text2);
        // The indexer throws KeyNotFoundException if weapon_config.json has no "Shooter" key.
        weightAll1 = WeaponAwardWis["Shooter"].All1;
        weightAll2 = WeaponAwardWis["Shooter"].All2;
    }

    public string GetitemimgPath(string _type, string _id)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].type == _type && items[i].id == _id)
            {
                return items[i].imgpath;
            }
        }
        // A missing item gives an empty string here and in the other string getters; GetitemPrice
        // returns -1 instead.
        return string.Empty;
    }
    public string GetitemName(string _type, string _id)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].type == _type && items[i].id == _id)
            {
                return items[i].name;
            }
        }
        return string.Empty;
    }
    public string Getiteminfo(string _type, string _id)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].type == _type && items[i].id == _id)
            {
                return items[i].info;
            }
        }
        return string.Empty;
    }
    public string GetitemimgPath_mall(string _type, string _id)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].type == _type && items[i].id == _id)
            {
                return items[i].imgpath_fu;
            }
        }
        return string.Empty;
    }

    public int GetitemPrice(string _type, string _id)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].type == _type && items[i].id == _id)
            {
                return items[i].price;
            }
        }
        return -1;
    }

    public E_WeaponType GetWeapon(string _id)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].type != "weapon" || items[i].id != _id) continue;

            // The id itself is the enum's integer value, e.g. id "3" becomes (E_WeaponType)3; a
            // non-numeric id makes int.Parse throw FormatException.
            E_WeaponType tp = ((E_WeaponType)(int.Parse(items[i].id)));

            return tp;
        }
        return E_WeaponType.None;
    }

    public string GetWeaponName(E_WeaponType t)
    {
        string _type = "weapon";
        // Builds the lookup key from the enum value, e.g. a weapon with value 7 is looked up as
        // type "weapon", id "7"; the other three weapon helpers do the same.
        string _id = ((int)t).ToString();

        string a = GetitemName(_type, _id);
        return a;
    }
    public string GetWeaponInfo(E_WeaponType t)
    {
        string _type = "weapon";
        string _id = ((int)t).ToString();

        string a = Getiteminfo(_type, _id);
        return a;
    }

    public string GetWeaponIcon(E_WeaponType t)
    {
        string _type = "weapon";
        string _id = ((int)t).ToString();

        string a = GetitemimgPath(_type, _id);
        return a;
    }

    public string GetWeaponicon_Mall(E_WeaponType t)
    {
        string _type = "weapon";
        string _id = ((int)t).ToString();

        string a = GetitemimgPath_mall(_type, _id);
        return a;
    }
    

    /// <summary>
    /// Returns every weapon item that CommonFunc.GetWeaponMain classes as Main, in catalog order;
    /// Getfuwuqi does the same for Vice.
    /// </summary>
    public List<E_WeaponType> Getzhuwuqi()
    {
        List<E_WeaponType> lis = new List<E_WeaponType>();

        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].type != "weapon") continue;

            E_WeaponType tp = ((E_WeaponType)(int.Parse(items[i].id)));

            E_weaponFunc func = CommonFunc.GetWeaponMain(tp);
            if (func == E_weaponFunc.Main)
            {
                lis.Add(tp);
            }
     
        }

        return lis;
    }

    public List<E_WeaponType> Getfuwuqi()
    {
        List<E_WeaponType> lis = new List<E_WeaponType>();

        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].type != "weapon") continue;

            E_WeaponType tp = ((E_WeaponType)(int.Parse(items[i].id)));

            E_weaponFunc func = CommonFunc.GetWeaponMain(tp);
            if (func == E_weaponFunc.Vice)
            {
                lis.Add(tp);
            }
        }

        return lis;
    }
 


    public E_WeaponType RandomWeaponAwardWiNormal()
    {
        // Random.Range with ints excludes the upper bound, so wm runs from 0 to weightAll1 - 1.
        // Entries are tried in the dictionary's enumeration order, and the first whose weight1 is
        // at least wm wins, so weight1 acts as a running upper bound. For example, with weight1
        // values 30, 70 and 100 in that order, wm 45 skips the first and returns the second. The
        // key is parsed as an E_WeaponType name.
        int wm = UnityEngine.Random.Range(0, weightAll1);

        foreach (var one in WeaponAwardWis)
        {
            if (wm <= one.Value.weight1)
            {
                return ((E_WeaponType)(Enum.Parse(typeof(E_WeaponType), one.Key)));
            }
           
        }

        return E_WeaponType.None;
    }
    public E_WeaponType RandomWeaponAwardWiLuxury()
    {
        // Mirrors the normal draw using weight2 and the All2 total; if no entry's weight2 reaches
        // the drawn number, None is returned.
        int wm = UnityEngine.Random.Range(0, weightAll2);

        foreach (var one in WeaponAwardWis)
        {
            if (wm <= one.Value.weight2)
            {
                return ((E_WeaponType)(Enum.Parse(typeof(E_WeaponType), one.Key)));
            }

        }
        return E_WeaponType.None;
    }
}
