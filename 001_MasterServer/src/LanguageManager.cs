/*
 * Lazily built singleton that reads the translation table once, in its constructor, and answers
 * every later lookup from memory. Without the file the table stays empty and every key comes back
 * unchanged.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// 多语言：界面文字以中文为键，GetLanguage 返回指定语言的文字。
/// 译文表 StreamingAssets/JsonData/language_config.json：{"中文": {"English": "...", "わご": "...", "한글": "..."}}；
/// 中文、没有表或没有该项时返回键本身。
/// </summary>
public class LanguageManager
{
    static LanguageManager g_languageMgr = null;
    Dictionary<string, Dictionary<string, string>> m_table = new Dictionary<string, Dictionary<string, string>>();

    LanguageManager()
    {
        string path = Application.streamingAssetsPath + "/JsonData/language_config.json";
        if (File.Exists(path))
        {
            m_table = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(path));
        }
    }

    public static LanguageManager getMe()
    {
        if (g_languageMgr == null)
        {
            g_languageMgr = new LanguageManager();
        }
        return g_languageMgr;
    }

    public string GetLanguage(string key, E_LanguageType type)
    {
        Dictionary<string, string> texts;
        string text;
        if (key == null || type == E_LanguageType.简体中文) return key;
        // The language key is type.ToString(), the enum member's name, so it must match the JSON
        // key exactly; with {"开始": {"English": "Start"}}, a member named English gets Start.
        if (m_table.TryGetValue(key, out texts) && texts.TryGetValue(type.ToString(), out text)) return text;
        return key;
    }
}
