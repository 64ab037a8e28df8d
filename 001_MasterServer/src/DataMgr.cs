/*
 * Owns three saved data sets. The player profile in Data is filled by LoadData from the server's
 * string and uploaded as JSON by SaveData. LocalData is written to a file under the persistent
 * Save folder, and the chosen server and language are kept in their own JSON file there. LoadData
 * must run before anything reads the profile: it replaces m_Data, then pushes the icon, skin and
 * name into Account and calls AudioMgr.Init, which reads the volumes from the new data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using LitJson;

/// <summary>
/// Player profile, serialized whole with LitJson; the volumes are kept as strings that AudioMgr
/// converts.
/// </summary>
class Data
{
    public string m_BgSoundSize;
    public string m_SoundeffectSize;
    public string m_CharacterPfbPath;
    public int m_SelectSkinBorderIndex;
    public int m_ChuanDaiColorIndex;
    public int m_SelectIconBorderIndex;
    public string m_CurIconPath;
    public int m_ChangeNameCount;
    public string m_Name;
    public string LanguageType="0";
    public EControllerMode m_ControllerMode;
    public ESnipermode m_Sniperstate;
    public int ShouChong;
    public AdmobCount m_admobgold;
    public AdmobCount m_admobpifu;
    public Dictionary<string,SkinState> m_Skin_SkinStateMap=new Dictionary<string, SkinState>();
    /// <summary>
    /// Color index chosen per skin key; a new profile stores its random pick under key "0".
    /// </summary>
    public Dictionary<string,int> m_Skin_ColorMap=new Dictionary<string, int>();
    public Dictionary<string,PropUseData> m_Prop_CountMap=new Dictionary<string, PropUseData>();
}
class ServerAndLanguageData
{
    public string m_servername;
    public string m_languagename;
}
class DataMgr
{
    private static DataMgr g_itemData;
    public Data m_Data=new Data();
    public LocalData m_localData = new LocalData();
    public ServerAndLanguageData m_ServerAndLanguageData = new ServerAndLanguageData();
    public string localDataPath = string.Empty;

    public static DataMgr getMe()
    {
        if (g_itemData == null)
        {
            g_itemData = new DataMgr();
        }
        return g_itemData;
    }

    public string getCurPifu()
    {
        // Refreshes Account's skin name from PlayerPrefabMgr before returning it, so the result is
        // the value just read.
        Account.getMe().m_pifudata =PlayerPrefabMgr.getMe().GetSkinName();
        return Account.getMe().m_pifudata;
    }

    public void SaveData()
    {
         // The current account name is copied into the profile first, so the uploaded JSON carries
         // it.
         getMe().m_Data.m_Name=Account.getMe().getPlayerName();
        string jsonString= JsonMapper.ToJson(getMe().m_Data);
        LoginServerMgr.getMe().savePifuData(jsonString, Account.getMe().getPlayIdStr());
    }

    public void LoadData(string strData)
    {
        if (strData!=string.Empty)
        {
            string jsonString = strData;
            getMe().m_Data=JsonMapper.ToObject<Data>(jsonString);
            Account.getMe().m_touxiang = getMe().m_Data.m_CurIconPath;
            Account.getMe().m_pifudata=PlayerPrefabMgr.getMe().GetSkinName();
            Account.getMe().setPlayerName(getMe().m_Data.m_Name);
            // Stamina and the 4v4 score are requested from the master server rather than taken
            // from the profile.
            MasterServer.getTili.getMe().send();
            MasterServer._4v4getScore.getMe().send();
            AudioMgr.getMe().Init();
        }
        else
        {
            string path = Application.streamingAssetsPath + "/JsonData/DefultData.json";
            // StringReader reads from the string it is given, so jsonString_2 is the path itself,
            // which IOHelper.LoadJson then loads.
            StringReader stringReader = new StringReader(path);
            string jsonString_2 = stringReader.ReadToEnd();
            stringReader.Close();

            string jsonString = IOHelper.LoadJson(jsonString_2);
             getMe().m_Data=JsonMapper.ToObject<Data>(jsonString);

            // The first skin in the default map becomes the starting skin, and a random color
            // index from 0 to Count - 1 is picked for it; First() throws if the default JSON lists
            // no skins.
            List<string> AllColors= skinMgr.getMe().GetAllColor(getMe().m_Data.m_Skin_SkinStateMap.First().Key);
            int RandomColor = UnityEngine.Random.Range(0, AllColors.Count);
            string  ColorStr = AllColors[RandomColor];

            getMe().m_Data.m_CharacterPfbPath = skinMgr.getMe().GetPrefabPath(getMe().m_Data.m_Skin_SkinStateMap.First().Key, ColorStr);
            Account.getMe().m_pifudata = PlayerPrefabMgr.getMe().GetSkinName();
            // Dictionary.Add throws ArgumentException if the default JSON already holds key "0".
            getMe().m_Data.m_Skin_ColorMap.Add("0", RandomColor);
            skinMgr.getMe().UpdateSkinList();

            getMe().m_Data.m_CurIconPath = IconDataMgr.getMe().InitRandomIconPath();
            Account.getMe().m_touxiang = getMe().m_Data.m_CurIconPath;
            MasterServer.set_Touxiang.getMe().send(Account.getMe().m_touxiang);
            // The guest name is the localized text for key 游客 followed by the play id, so id 123
            // gives that text plus "123". The same name is sent to the server.
            Account.getMe().setPlayerName(LanguageManager.getMe().GetLanguage("游客", CommonConstants.LanguageType())+Account.getMe().getPlayIdStr());
            MasterServer.setName.getMe().send(LanguageManager.getMe().GetLanguage("游客", CommonConstants.LanguageType()) + Account.getMe().getPlayIdStr());


            getMe().m_Data.m_ControllerMode = EControllerMode.e_SlidingSceenController;
            getMe().m_Data.m_Sniperstate = ESnipermode.e_SnipermodeAutomatic;
            // The freshly built defaults are uploaded at once through SaveData.
            getMe().SaveData();
            AudioMgr.getMe().Init();
        }
      
    }
    public void SaveData_Local()
    {
        string path = localDataPath;
        string savePath = Application.persistentDataPath + "/Save" ;
        if(!Directory.Exists(savePath))
        {
            Directory.CreateDirectory(savePath);
        }
        // The two parts are joined with no separator, so localDataPath must start with "/"; for
        // example, "/local.json" writes Save/local.json. File.CreateText replaces any earlier
        // file.
        string defultSavePath = savePath +path;
        StreamWriter saveStream = File.CreateText(defultSavePath);

        string jsonString = JsonMapper.ToJson(getMe().m_localData);
        saveStream.Write(jsonString);
        saveStream.Close();
    }

    public bool LoadData_Local()
    {
        string path = localDataPath;

        string savePath = Application.persistentDataPath + "/Save" +path;
        if(File.Exists(savePath))
        {
            StringReader stringReader = new StringReader(savePath);
            string jsonString_2 = stringReader.ReadToEnd();
            stringReader.Close();
            string jsonString = Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(File.ReadAllText(jsonString_2)));
            getMe().m_localData = JsonMapper.ToObject<LocalData>(jsonString);

            return true;
        }
        // When no file exists, this returns false and keeps the current m_localData.
        return false;
    }
    public void SaveData_ServerAndLanguage()
    {
        string savePath = Application.persistentDataPath + "/Save";
        if (!Directory.Exists(savePath))
        {
            Directory.CreateDirectory(savePath);
        }
        string defultSavePath = savePath + "/ServerAndLanguageData.json";
        StreamWriter saveStream = File.CreateText(defultSavePath);

        string jsonString = JsonMapper.ToJson(getMe().m_ServerAndLanguageData);
        saveStream.Write(jsonString);
        saveStream.Close();
    }

    public void LoadData_ServerAndLanguage()
    {
        string path = localDataPath;

        // Uses a fixed file name, the same one SaveData_ServerAndLanguage writes; if the file is
        // missing, the current values stay.
        string savePath = Application.persistentDataPath + "/Save/ServerAndLanguageData.json";
        if (File.Exists(savePath))
        {
            StringReader stringReader = new StringReader(savePath);
            string jsonString_2 = stringReader.ReadToEnd();
            stringReader.Close();
            string jsonString = Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(File.ReadAllText(jsonString_2)));
            getMe().m_ServerAndLanguageData = JsonMapper.ToObject<ServerAndLanguageData>(jsonString);
        }
    }
}
