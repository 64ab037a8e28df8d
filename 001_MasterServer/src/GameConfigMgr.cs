/*
 * Loads GameConfig.json from StreamingAssets once, on the first getMe(), and returns the string of
 * a config entry that matches the current language.
 */
using LitJson;
using UnityEngine;
public class GameConfigMgr
    {
    private static GameConfigMgr g_itemData;
    public GameConfig m_gameConfig;

    /// <summary>
    /// The constructor is private, so getMe() is the only way in and the file is read a single
    /// time.
    /// </summary>
    private GameConfigMgr()
        {
            string text = IOHelper.LoadJson(Application.streamingAssetsPath + "/JsonData/GameConfig.json");
            m_gameConfig = JsonMapper.ToObject<GameConfig>(text);
        }
    
    public static GameConfigMgr getMe()
    {
        if (g_itemData == null)
        {
            g_itemData = new GameConfigMgr();
        }
        return g_itemData;
    }

    /// <summary>
    /// Each language maps to its own field of the entry; any language not listed falls back to the
    /// Chinese string.
    /// </summary>
    public static string GetString(GameConfigData gameConfig)
    {
        switch (CommonConstants.LanguageType())
        {
            case E_LanguageType.简体中文://简体中文
                return gameConfig.ChineseString;
            case E_LanguageType.English://English
                return gameConfig.EnglishString;
            case E_LanguageType.わご:
                return gameConfig.JapaneseString;
            case E_LanguageType.한글://한글
                return gameConfig.KoreanString;
            default:
                return gameConfig.ChineseString;
        }
    }

}
