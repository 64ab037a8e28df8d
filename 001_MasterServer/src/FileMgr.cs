/*
 * Loads and saves game data as JSON through IOHelper. readGameDoc and WriteGameDoc both build the
 * path Save/GameData.json under Unity's persistent data path and create the folder first. They
 * then load or store DataMgr's m_Data through that file. readFile loads a named JSON file from
 * StreamingAssets/JsonData instead, and it is static, so it needs no instance.
 */
using UnityEngine;
using System.IO;
using System;

public class FileMgr
{
    static FileMgr g_itemData;
    public FileMgr()
    {


    }

    public static FileMgr getMe()
    {
        if (g_itemData == null)
        {
            g_itemData = new FileMgr();
        }

        return g_itemData;
    }

    public void readGameDoc()
    {
        string dirPath = Application.persistentDataPath + "/Save";
        IOHelper.CreateDirectory(dirPath);
        String docPath = dirPath + "/GameData.json"; 

        bool jj = IOHelper.IsFileExists(docPath);
        DataMgr.getMe().m_Data = (Data)IOHelper.GetData(docPath, typeof(Data));        
    }
    public static string readFile(string filenameEx)
    {
        string json = IOHelper.LoadJson(Application.streamingAssetsPath  + "/JsonData/" + filenameEx );
        return json;
    }
    public void WriteGameDoc()
    {
        string dirPath = Application.persistentDataPath + "/Save";
        IOHelper.CreateDirectory(dirPath);
        String docPath = dirPath + "/GameData.json";
        IOHelper.SetData(docPath,DataMgr.getMe().m_Data);//写入文件
    }    
}
