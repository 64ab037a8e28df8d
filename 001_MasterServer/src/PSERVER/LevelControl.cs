/*
 * Loads level experience thresholds and match reward amounts from level_config.json into a lazily
 * created singleton, and forwards fight rewards to the master server. getMe builds the instance
 * and calls init once. init overwrites the award defaults, fills m_levelInfoMap and tracks the
 * highest level it sees. GetMaxExpByLevel then reads thresholds from that map.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Newtonsoft.Json;    //需要在Manage Nuget Packages中添加Json.NET库
using Newtonsoft.Json.Linq;


namespace PSERVER
{
    class levelInfo
    {
        public int level = -1;
        public int needExp = -1;
    }
    class LevelControl
    {
        static LevelControl g_RoomServerClientMgr;

        /// <summary>
        /// Keyed by level number; holds only the levels listed in the config.
        /// </summary>
        public Dictionary<int, levelInfo> m_levelInfoMap = new Dictionary<int, levelInfo>();

        public int m_winaward_exp = 4;
        public int m_unwinaward_exp = 1;
        public int m_winaward_gold = 4;
        public int m_unwinaward_gold = 1;

        /// <summary>
        /// Starts at 1 and only rises when init meets a higher level key.
        /// </summary>
        public int m_max_level = 1;
        public LevelControl()
        {

        }

        public static LevelControl getMe()
        {
            if (g_RoomServerClientMgr == null)
            {
                g_RoomServerClientMgr = new LevelControl();
                g_RoomServerClientMgr.init();
            }
            return g_RoomServerClientMgr;
        }

        public void addGoldExp(player _RoomServererClient,bool isWin)
        {
            MasterServer.msgplayFightReward.getMe().send(_RoomServererClient, isWin);
        }

        public void init()
        {
            string file = FileMgr.readFile("level_config.json");
            // If the read yields an empty string, the award defaults and max level 1 stay and the
            // level map remains empty.
            if (file == string.Empty)
            {
                return;
            }

            JObject o = JObject.Parse(file);

            JObject levelexp = (JObject)o["levelexp"];

            JObject award = (JObject)o["award"];

            m_winaward_exp = Convert.ToInt32(award["winaward_exp"]);

            m_unwinaward_exp = Convert.ToInt32(award["unwinaward_exp"]);

            m_winaward_gold = Convert.ToInt32(award["winaward_gold"]);

            m_unwinaward_gold = Convert.ToInt32(award["unwinaward_gold"]);

            // Each property name under levelexp is a level number, and its exp field is the
            // experience that level needs. Two names that convert to the same number make Add
            // throw.
            foreach (var item in levelexp)
            {
                levelInfo levelInfo_data = new levelInfo();
                levelInfo_data.level = Convert.ToInt32(item.Key);

                levelInfo_data.needExp = Convert.ToInt32(item.Value["exp"]);

                if(m_max_level < levelInfo_data.level)
                {
                    m_max_level = levelInfo_data.level;
                }

                m_levelInfoMap.Add(levelInfo_data.level, levelInfo_data);

            }
        }

        /// <summary>
        /// Throws KeyNotFoundException for a level absent from the config.
        /// </summary>
        public float GetMaxExpByLevel(int le)
        {
            float v =m_levelInfoMap[le].needExp;
            return v;
        }
    }
}
