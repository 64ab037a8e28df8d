/*
 * Keeps the player's gold in step with the server. send posts a JSON request with the message
 * type, the account's play id and a gold amount, and handle writes the gold from the server's
 * reply into the shared Account singleton. One lazily created instance serves both directions.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using cn.sharesdk.unity3d;
using System;
using path = System.IO.Path;
using LitJson;
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    class addGold : basePlayerMsg
    {
        static addGold g_stance;
        public addGold()
        {
            m_e_type = e_basePlayerMsg.e_basemsg_addgold;
        }
        public static addGold getMe()
        {
            if (g_stance == null)
            {
                g_stance = new addGold();
            }
            return g_stance;
        }

        public override void handle(JObject jo)
        {
            // The reply overwrites m_gold rather than adding to it; a missing field casts to null,
            // which Convert.ToInt32 turns into 0.
            string tillstr = (string)jo["gold"];
            Account.getMe().m_gold = Convert.ToInt32(tillstr);
        }

        public virtual void send(int gold)
        {
            JObject o1 = new JObject();
            //添加一个
            o1.Add(new JProperty("type", m_e_type));
            o1.Add(new JProperty("playid", Account.getMe().getPlayId().ToString()));
            o1.Add(new JProperty("gold", gold));
            sendData(o1.ToString());
        }
    }
}
