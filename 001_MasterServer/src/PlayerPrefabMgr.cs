/*
 * Maps character skin keys of the form "type_variant" to per-mode prefab paths, to in-match image
 * paths and to a character-type enum, and maps a DaLuanDou prefab path back to its key. The
 * private constructor builds three dictionaries once from hard-coded paths, and getMe hands out
 * that single instance, so every lookup reads the same tables. GetskinPath chooses between a
 * skin's DaLuanDou path and its 4v4 path by asking xj_GameManager for the current mode at call
 * time. GetSkinName reverses the lookup, starting from the prefab path stored in DataMgr's data.
 * GetPiFuType is static and needs no instance; it classifies a key from a fixed list of keys.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The numeric value of each member matches the number before the underscore in a skin key, so
/// "4_3" belongs to 女巫 = 4; a new member needs matching keys in the three dictionaries and in the
/// GetPiFuType switch for that pairing to hold.
/// </summary>
public enum EPiFuType
{
    默认皮肤 = 0,
    轮滑手 = 1,
    拳击手 = 2,
    牛仔 = 3,
    女巫 = 4,
    天使 = 5,
    兔子 = 6,
    剑仙 = 7,
    少先队 = 8,
    创世使者 = 9,
    路飞 = 10,
    孙悟空 = 11,
    小猪佩奇 = 12,
}

/// <summary>
/// 角色管理类
/// </summary>
public class PlayerPrefabMgr
{

    /// <summary>
    /// Reverse index from a DaLuanDou-mode prefab path to its skin key, filled at the end of the
    /// constructor; only each Prefs' daluandou path is entered, so a 4v4-mode path is never a key
    /// here.
    /// </summary>
    Dictionary<string, string> skinName = new Dictionary<string, string>();

    /// <summary>
    /// Skin key to its Prefs bundle, which carries one prefab path per mode; GetskinPath reads it
    /// for every game mode and picks which path to return.
    /// </summary>
    Dictionary<string, Prefs> daluandouMap = new Dictionary<string, Prefs>();

    /// <summary>
    /// Skin key to in-match image path; each value is "Textures/Zaiju/" followed by the key itself,
    /// e.g. "9_2" gives "Textures/Zaiju/9_2", and it holds the same 35 keys as daluandouMap.
    /// </summary>
    Dictionary<string, string> ZaijuMap = new Dictionary<string, string>();

    #region PlayerAndColor

    /// <summary>
    /// Private so that the only instance comes from getMe. Builds one Prefs per skin, then fills
    /// ZaijuMap, daluandouMap and skinName. Dictionary.Add throws ArgumentException on a repeated
    /// key, so a new skin needs a fresh key and a DaLuanDou path no other skin uses; such a throw
    /// escapes getMe and leaves instance null, so every later getMe call would rebuild and throw
    /// again.
    /// </summary>
    private PlayerPrefabMgr()
    {
        //初始化字典

        //0，默认皮肤
        Prefs defultPrefs0 = new Prefs("Prefabs/Character/DaLuanDouMode/Character0/Characterdefult1",
            "Prefabs/Character/DaTaoShaMode/Character0/Characterdefult1",
            "Prefabs/Character/4v4Mode/Character0/Characterdefult1");

        Prefs defultPrefs1 = new Prefs("Prefabs/Character/DaLuanDouMode/Character0/Characterdefult2",
            "Prefabs/Character/DaTaoShaMode/Character0/Characterdefult2",
            "Prefabs/Character/4v4Mode/Character0/Characterdefult2");

        Prefs defultPrefs2 = new Prefs("Prefabs/Character/DaLuanDouMode/Character0/Characterdefult3",
            "Prefabs/Character/DaTaoShaMode/Character0/Characterdefult3",
            "Prefabs/Character/4v4Mode/Character0/Characterdefult3");

        Prefs defultPrefs3 = new Prefs("Prefabs/Character/DaLuanDouMode/Character0/Characterdefult4",
           "Prefabs/Character/DaTaoShaMode/Character0/Characterdefult4",
           "Prefabs/Character/4v4Mode/Character0/Characterdefult4");

        Prefs defultPrefs4 = new Prefs("Prefabs/Character/DaLuanDouMode/Character0/Characterdefult5",
            "Prefabs/Character/DaTaoShaMode/Character0/Characterdefult5",
            "Prefabs/Character/4v4Mode/Character0/Characterdefult5");

        Prefs defultPrefs5 = new Prefs("Prefabs/Character/DaLuanDouMode/Character0/Characterdefult6",
            "Prefabs/Character/DaTaoShaMode/Character0/Characterdefult6",
            "Prefabs/Character/4v4Mode/Character0/Characterdefult6");

        Prefs defultPrefs6 = new Prefs("Prefabs/Character/DaLuanDouMode/Character0/Characterdefult7",
            "Prefabs/Character/DaTaoShaMode/Character0/Characterdefult7",
            "Prefabs/Character/4v4Mode/Character0/Characterdefult7");

        Prefs defultPrefs7 = new Prefs("Prefabs/Character/DaLuanDouMode/Character0/Characterdefult8",
            "Prefabs/Character/DaTaoShaMode/Character0/Characterdefult8",
            "Prefabs/Character/4v4Mode/Character0/Characterdefult8");

        Prefs defultPrefs8 = new Prefs("Prefabs/Character/DaLuanDouMode/Character0/Characterdefult9",
            "Prefabs/Character/DaTaoShaMode/Character0/Characterdefult9",
            "Prefabs/Character/4v4Mode/Character0/Characterdefult9");

        //1，轮滑手
        Prefs lunhuashou1 = new Prefs("Prefabs/Character/DaLuanDouMode/Character1/Character11",
            "Prefabs/Character/DaTaoShaMode/Character1/Character1-1",
            "Prefabs/Character/4v4Mode/Character1/Character11");

        // DaLuanDouMode and 4v4Mode files are named "CharacterNM" while DaTaoShaMode files are
        // named "CharacterN-M", so for 轮滑手 variant 2 the names are Character12 and Character1-2;
        // new entries follow the scheme of each folder.
        Prefs lunhuashou2 = new Prefs("Prefabs/Character/DaLuanDouMode/Character1/Character12",
           "Prefabs/Character/DaTaoShaMode/Character1/Character1-2",
           "Prefabs/Character/4v4Mode/Character1/Character12");

        Prefs lunhuashou3 = new Prefs("Prefabs/Character/DaLuanDouMode/Character1/Character13",
           "Prefabs/Character/DaTaoShaMode/Character1/Character1-3",
           "Prefabs/Character/4v4Mode/Character1/Character13");

        Prefs lunhuashou4 = new Prefs("Prefabs/Character/DaLuanDouMode/Character1/Character14",
           "Prefabs/Character/DaTaoShaMode/Character1/Character1-4",
           "Prefabs/Character/4v4Mode/Character1/Character14");

        //2，拳击手
        Prefs quanjishou1 = new Prefs("Prefabs/Character/DaLuanDouMode/Character2/Character21",
           "Prefabs/Character/DaTaoShaMode/Character2/Character2-1",
           "Prefabs/Character/4v4Mode/Character2/Character21");

        Prefs quanjishou2 = new Prefs("Prefabs/Character/DaLuanDouMode/Character2/Character22",
            "Prefabs/Character/DaTaoShaMode/Character2/Character2-2",
            "Prefabs/Character/4v4Mode/Character2/Character22");

        Prefs daojijishou3 = new Prefs("Prefabs/Character/DaLuanDouMode/Character2/Character23",
            "Prefabs/Character/DaTaoShaMode/Character2/Character2-3",
            "Prefabs/Character/4v4Mode/Character2/Character23");

        //3，牛仔
        Prefs niuzai1 = new Prefs("Prefabs/Character/DaLuanDouMode/Character3/Character31",
            "Prefabs/Character/DaTaoShaMode/Character3/Character3-1",
            "Prefabs/Character/4v4Mode/Character3/Character31");

        Prefs niuzai2 = new Prefs("Prefabs/Character/DaLuanDouMode/Character3/Character32",
            "Prefabs/Character/DaTaoShaMode/Character3/Character3-2",
            "Prefabs/Character/4v4Mode/Character3/Character32");

        Prefs niuzai3 = new Prefs("Prefabs/Character/DaLuanDouMode/Character3/Character33",
            "Prefabs/Character/DaTaoShaMode/Character3/Character3-3",
            "Prefabs/Character/4v4Mode/Character3/Character33");

        //4, 女巫
        Prefs nvwu1 = new Prefs("Prefabs/Character/DaLuanDouMode/Character4/Character41",
            "Prefabs/Character/DaTaoShaMode/Character4/Character4-1",
            "Prefabs/Character/4v4Mode/Character4/Character41");

        Prefs nvwu2 = new Prefs("Prefabs/Character/DaLuanDouMode/Character4/Character42",
            "Prefabs/Character/DaTaoShaMode/Character4/Character4-2",
            "Prefabs/Character/4v4Mode/Character4/Character42");

        Prefs nvwu3 = new Prefs("Prefabs/Character/DaLuanDouMode/Character4/Character43",
            "Prefabs/Character/DaTaoShaMode/Character4/Character4-3",
            "Prefabs/Character/4v4Mode/Character4/Character43");

        Prefs nvwu4 = new Prefs("Prefabs/Character/DaLuanDouMode/Character4/Character44",
            "Prefabs/Character/DaTaoShaMode/Character4/Character4-4",
            "Prefabs/Character/4v4Mode/Character4/Character44");

        //5, 天使
        Prefs tianshi1 = new Prefs("Prefabs/Character/DaLuanDouMode/Character5/Character51",
            "Prefabs/Character/DaTaoShaMode/Character5/Character5-1",
            "Prefabs/Character/4v4Mode/Character5/Character51");

        Prefs tianshi2 = new Prefs("Prefabs/Character/DaLuanDouMode/Character5/Character52",
            "Prefabs/Character/DaTaoShaMode/Character5/Character5-2",
            "Prefabs/Character/4v4Mode/Character5/Character52");

        //6, 兔子
        Prefs tuzi1 = new Prefs("Prefabs/Character/DaLuanDouMode/Character6/Character61",
           "Prefabs/Character/DaTaoShaMode/Character6/Character6-1",
           "Prefabs/Character/4v4Mode/Character6/Character61");

        Prefs tuzi2 = new Prefs("Prefabs/Character/DaLuanDouMode/Character6/Character62",
            "Prefabs/Character/DaTaoShaMode/Character6/Character6-2",
            "Prefabs/Character/4v4Mode/Character6/Character62");

        //7，剑仙
        Prefs jianxian1 = new Prefs("Prefabs/Character/DaLuanDouMode/Character7/Character71",
           "Prefabs/Character/DaTaoShaMode/Character7/Character7-1",
           "Prefabs/Character/4v4Mode/Character7/Character71");

        Prefs jianxian2 = new Prefs("Prefabs/Character/DaLuanDouMode/Character7/Character72",
           "Prefabs/Character/DaTaoShaMode/Character7/Character7-2",
           "Prefabs/Character/4v4Mode/Character7/Character72");

        Prefs jianxian3 = new Prefs("Prefabs/Character/DaLuanDouMode/Character7/Character73",
           "Prefabs/Character/DaTaoShaMode/Character7/Character7-3",
           "Prefabs/Character/4v4Mode/Character7/Character73");

        //8, 少先队
        Prefs shaoxianduiyuan = new Prefs("Prefabs/Character/DaLuanDouMode/Character8/Character81",
        "Prefabs/Character/DaTaoShaMode/Character8/Character8-1",
        "Prefabs/Character/4v4Mode/Character8/Character81");


        //9,创世使者
        Prefs chuanshishizhe1 = new Prefs("Prefabs/Character/DaLuanDouMode/Character9/Character91",
        "Prefabs/Character/DaTaoShaMode/Character9/Character9-1",
        "Prefabs/Character/4v4Mode/Character9/Character91");

        Prefs chuanshishizhe2 = new Prefs("Prefabs/Character/DaLuanDouMode/Character9/Character92",
        "Prefabs/Character/DaTaoShaMode/Character9/Character9-1",
        "Prefabs/Character/4v4Mode/Character9/Character92");


        // Type numbers can have two digits, so "10_1" and "1_1" are distinct keys; GetPiFuType
        // compares whole strings, which keeps them apart.
        Prefs luffy = new Prefs("Prefabs/Character/DaLuanDouMode/Character10/Character101",
        "Prefabs/Character/DaTaoShaMode/Character10/Character10-1",
        "Prefabs/Character/4v4Mode/Character10/Character101");

        Prefs sunwukong = new Prefs("Prefabs/Character/DaLuanDouMode/Character11/Character111",
        "Prefabs/Character/DaTaoShaMode/Character11/Character11-1",
        "Prefabs/Character/4v4Mode/Character11/Character111");

        #region 在局皮肤
        // Keys here mirror daluandouMap one to one, so GetZaijuImagePath finds an entry for any
        // key that GetskinPath accepts.
        ZaijuMap.Add("0_1", "Textures/Zaiju/0_1");
        ZaijuMap.Add("0_2", "Textures/Zaiju/0_2");
        ZaijuMap.Add("0_3", "Textures/Zaiju/0_3");
        ZaijuMap.Add("0_4", "Textures/Zaiju/0_4");
        ZaijuMap.Add("0_5", "Textures/Zaiju/0_5");
        ZaijuMap.Add("0_6", "Textures/Zaiju/0_6");
        ZaijuMap.Add("0_7", "Textures/Zaiju/0_7");
        ZaijuMap.Add("0_8", "Textures/Zaiju/0_8");
        ZaijuMap.Add("0_9", "Textures/Zaiju/0_9");

        ZaijuMap.Add("1_1", "Textures/Zaiju/1_1");
        ZaijuMap.Add("1_2", "Textures/Zaiju/1_2");
        ZaijuMap.Add("1_3", "Textures/Zaiju/1_3");
        ZaijuMap.Add("1_4", "Textures/Zaiju/1_4");

        ZaijuMap.Add("2_1", "Textures/Zaiju/2_1");
        ZaijuMap.Add("2_2", "Textures/Zaiju/2_2");
        ZaijuMap.Add("2_3", "Textures/Zaiju/2_3");

        ZaijuMap.Add("3_1", "Textures/Zaiju/3_1");
        ZaijuMap.Add("3_2", "Textures/Zaiju/3_2");
        ZaijuMap.Add("3_3", "Textures/Zaiju/3_3");

        ZaijuMap.Add("4_1", "Textures/Zaiju/4_1");
        ZaijuMap.Add("4_2", "Textures/Zaiju/4_2");
        ZaijuMap.Add("4_3", "Textures/Zaiju/4_3");
        ZaijuMap.Add("4_4", "Textures/Zaiju/4_4");

        ZaijuMap.Add("5_1", "Textures/Zaiju/5_1");
        ZaijuMap.Add("5_2", "Textures/Zaiju/5_2");

        //6, 兔子
        ZaijuMap.Add("6_1", "Textures/Zaiju/6_1");
        ZaijuMap.Add("6_2", "Textures/Zaiju/6_2");
        //7, 剑仙

        ZaijuMap.Add("7_1", "Textures/Zaiju/7_1");
        ZaijuMap.Add("7_2", "Textures/Zaiju/7_2");
        ZaijuMap.Add("7_3", "Textures/Zaiju/7_3");

        //8, 少先队
        ZaijuMap.Add("8_1", "Textures/Zaiju/8_1");
        ZaijuMap.Add("9_1", "Textures/Zaiju/9_1");
        ZaijuMap.Add("9_2", "Textures/Zaiju/9_2");
        ZaijuMap.Add("10_1", "Textures/Zaiju/10_1");
        ZaijuMap.Add("11_1", "Textures/Zaiju/11_1");
        #endregion


        //0，默认皮肤 
        daluandouMap.Add("0_1", defultPrefs0);
        daluandouMap.Add("0_2", defultPrefs1);
        daluandouMap.Add("0_3", defultPrefs2);
        daluandouMap.Add("0_4", defultPrefs3);
        daluandouMap.Add("0_5", defultPrefs4);
        daluandouMap.Add("0_6", defultPrefs5);
        daluandouMap.Add("0_7", defultPrefs6);
        daluandouMap.Add("0_8", defultPrefs7);
        daluandouMap.Add("0_9", defultPrefs8);

        //1, 轮滑手 
        daluandouMap.Add("1_1", lunhuashou1);
        daluandouMap.Add("1_2", lunhuashou2);
        daluandouMap.Add("1_3", lunhuashou3);
        daluandouMap.Add("1_4", lunhuashou4);

        //2, 拳击手
        daluandouMap.Add("2_1", quanjishou1);
        daluandouMap.Add("2_2", quanjishou2);
        daluandouMap.Add("2_3", daojijishou3);

        //3, 牛仔
        daluandouMap.Add("3_1", niuzai1);
        daluandouMap.Add("3_2", niuzai2);
        daluandouMap.Add("3_3", niuzai3);

        //4, 女巫
        daluandouMap.Add("4_1", nvwu1);
        daluandouMap.Add("4_2", nvwu2);
        daluandouMap.Add("4_3", nvwu3);
        daluandouMap.Add("4_4", nvwu4);

        //5，天使
        daluandouMap.Add("5_1", tianshi1);
        daluandouMap.Add("5_2", tianshi2);

        //6，兔子
        daluandouMap.Add("6_1", tuzi1);
        daluandouMap.Add("6_2", tuzi2);

        //7，剑仙
        daluandouMap.Add("7_1", jianxian1);
        daluandouMap.Add("7_2", jianxian2);
        daluandouMap.Add("7_3", jianxian3);

        //8，少先队        
        daluandouMap.Add("8_1", shaoxianduiyuan);

        //9,创世使者
        daluandouMap.Add("9_1", chuanshishizhe1);
        daluandouMap.Add("9_2", chuanshishizhe2);

        daluandouMap.Add("10_1", luffy);
        daluandouMap.Add("11_1", sunwukong);

        // Filled last because each key is a Prefs' daluandou path; the nine default variants
        // Characterdefult1 to Characterdefult9 map to "0_1" to "0_9", the variant number matching
        // the file suffix.
        skinName.Add(defultPrefs0.daluandou, "0_1");
        skinName.Add(defultPrefs1.daluandou, "0_2");
        skinName.Add(defultPrefs2.daluandou, "0_3");
        skinName.Add(defultPrefs3.daluandou, "0_4");
        skinName.Add(defultPrefs4.daluandou, "0_5");
        skinName.Add(defultPrefs5.daluandou, "0_6");
        skinName.Add(defultPrefs6.daluandou, "0_7");
        skinName.Add(defultPrefs7.daluandou, "0_8");
        skinName.Add(defultPrefs8.daluandou, "0_9");

        skinName.Add(lunhuashou1.daluandou, "1_1");
        skinName.Add(lunhuashou2.daluandou, "1_2");
        skinName.Add(lunhuashou3.daluandou, "1_3");
        skinName.Add(lunhuashou4.daluandou, "1_4");

        skinName.Add(quanjishou1.daluandou, "2_1");
        skinName.Add(quanjishou2.daluandou, "2_2");
        skinName.Add(daojijishou3.daluandou, "2_3");

        skinName.Add(niuzai1.daluandou, "3_1");
        skinName.Add(niuzai2.daluandou, "3_2");
        skinName.Add(niuzai3.daluandou, "3_3");

        skinName.Add(nvwu1.daluandou, "4_1");
        skinName.Add(nvwu2.daluandou, "4_2");
        skinName.Add(nvwu3.daluandou, "4_3");
        skinName.Add(nvwu4.daluandou, "4_4");

        skinName.Add(tianshi1.daluandou, "5_1");
        skinName.Add(tianshi2.daluandou, "5_2");

        skinName.Add(tuzi1.daluandou, "6_1");
        skinName.Add(tuzi2.daluandou, "6_2");

        skinName.Add(jianxian1.daluandou, "7_1");
        skinName.Add(jianxian2.daluandou, "7_2");
        skinName.Add(jianxian3.daluandou, "7_3");

        skinName.Add(shaoxianduiyuan.daluandou, "8_1");

        skinName.Add(chuanshishizhe1.daluandou, "9_1");
        skinName.Add(chuanshishizhe2.daluandou, "9_2");

        skinName.Add(luffy.daluandou, "10_1");

        skinName.Add(sunwukong.daluandou, "11_1");
    }

    /// <summary>
    /// Created lazily by getMe; nothing in this class clears it, so the tables are built once and
    /// then only read.
    /// </summary>
    private static PlayerPrefabMgr instance;

    /// <summary>
    /// The first call pays for building all three dictionaries; later calls return the same object.
    /// </summary>
    public static PlayerPrefabMgr getMe()
    {
        if (instance == null)
        {
            instance = new PlayerPrefabMgr();
        }
        return instance;
    }

    /// <summary>
    /// Classifies a key by listing every known key under its type, e.g. "4_3" falls in the 女巫
    /// group. Because this is a fixed switch, a key added to the dictionaries must also be added
    /// here, or it is reported as 默认皮肤.
    /// </summary>
    public static EPiFuType GetPiFuType(string pifuname)
    {
        switch (pifuname)
        {

            case "0_1":
            case "0_2":
            case "0_3":
            case "0_4":
            case "0_5":
            case "0_6":
            case "0_7":
            case "0_8":
            case "0_9":
                return EPiFuType.默认皮肤;
            case "1_1":
            case "1_2":
            case "1_3":
            case "1_4":
                return EPiFuType.轮滑手;
            case "2_1":
            case "2_2":
            case "2_3":
                return EPiFuType.拳击手;
            case "3_1":
            case "3_2":
            case "3_3":
                return EPiFuType.牛仔;
            case "4_1":
            case "4_2":
            case "4_3":
            case "4_4":
                return EPiFuType.女巫;
            case "5_1":
            case "5_2":
                return EPiFuType.天使;
            case "6_1":
            case "6_2":
                return EPiFuType.兔子;
            case "7_1":
            case "7_2":
            case "7_3":
                return EPiFuType.剑仙;
            case "8_1":
                return EPiFuType.少先队;
            case "9_1":
            case "9_2":
                return EPiFuType.创世使者;
            case "10_1":
                return EPiFuType.路飞;
            case "11_1":
                return EPiFuType.孙悟空;
        };
        // Reached for any key not listed above, including null or an empty string, so a caller
        // cannot tell an unknown key from a real default skin such as "0_1".
        return EPiFuType.默认皮肤;
    }

    static Dictionary<string, int> tj;

    /// <summary>
    ///  根据字符串得到皮肤路径
    /// </summary>
    /// <param name="skinName"> 皮肤名字</param>
    /// <returns>皮肤路径</returns>
    public string GetskinPath(string skinName)
    {

        Prefs pf = null;

        // An unknown key is logged through logMgr and yields string.Empty instead of throwing, so
        // callers get an empty path to test before loading.
        if (!daluandouMap.TryGetValue(skinName, out pf))
        {
            logMgr.log("没有找到对应的皮肤");
            return string.Empty;
        }

        // DaLuanDou and Home both use the DaLuanDou prefab, and any other GameMode gets the 4v4
        // path. The mode is read at call time, so one key gives different paths as the mode
        // changes: "2_3" gives "Prefabs/Character/DaLuanDouMode/Character2/Character23" in Home
        // and "Prefabs/Character/4v4Mode/Character2/Character23" in other modes.
        if (Singleton<xj_GameManager>.getMe().GetMode() == GameMode.DaLuanDou || Singleton<xj_GameManager>.getMe().GetMode() == GameMode.Home)
        {
            return daluandouMap[skinName].daluandou;
        }
        else
        {
            return daluandouMap[skinName].m4v4;
        }
    }

    public string GetSkinName()
    {
        string str = string.Empty;

        // Looks up the key for the prefab path held in DataMgr's m_Data.m_CharacterPfbPath. The
        // indexer throws KeyNotFoundException when that path is not a DaLuanDou path entered in
        // skinName (a 4v4 path, for instance), and ArgumentNullException when it is null.
        str = skinName[DataMgr.getMe().m_Data.m_CharacterPfbPath];

        return str;
    }

    /// <summary>
    /// Returns the in-match image path for a skin key, e.g. "5_2" gives "Textures/Zaiju/5_2".
    /// Unlike GetskinPath there is no fallback: an unknown key throws KeyNotFoundException and a
    /// null key throws ArgumentNullException.
    /// </summary>
    public string GetZaijuImagePath(string skinName)
    {
        string path = string.Empty;
        path = ZaijuMap[skinName];
        return path;
    }


    #endregion
}
