/*
 * Static wrappers over System.IO for local files: existence checks, directory creation, raw text
 * reads, and typed data converted to and from JSON with LitJson. LoadJson and GetData both return
 * null for a missing file, and LoadJson also logs an error. GetData returns null for empty content
 * instead of parsing it.
 */
using System;
using System.IO;
using LitJson;
using UnityEngine;

/// <summary>
/// 文件读写：读 json 文本，按类型读写存档（LitJson）。
/// </summary>
public static class IOHelper
{
    public static bool IsFileExists(string path)
    {
        return File.Exists(path);
    }

    public static void CreateDirectory(string path)
    {
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
    }

    //文件不存在时返回 null
    public static string LoadJson(string path)
    {
        if (!File.Exists(path))
        {
            Debug.LogError("IOHelper.LoadJson: no file " + path);
            return null;
        }
        return File.ReadAllText(path);
    }

    //存档不存在或为空时返回 null
    public static object GetData(string path, Type type)
    {
        if (!File.Exists(path))
        {
            return null;
        }
        string json = File.ReadAllText(path);
        if (string.IsNullOrEmpty(json))
        {
            return null;
        }
        return JsonMapper.ToObject(json, type);
    }

    public static void SetData(string path, object data)
    {
        File.WriteAllText(path, JsonMapper.ToJson(data));
    }
}
