/*
 * Three request and reply pairs for stamina (tili). addTili and deleteTili send an amount with the
 * player's play id, while getTili asks for the current value and sends no amount. Each reply
 * handler rebuilds Account.m_tili as the sum of the tili and buy_tili fields, so the account holds
 * one combined figure. The add and delete handlers first look for an error message and show it
 * instead of touching the account; getTili has no such check but also records the stamina cap.
 * Each class is a lazily created singleton whose constructor sets the type written into its
 * requests.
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
    class addTili : basePlayerMsg
    {
        static addTili g_stance;
        public addTili()
        {
            m_e_type = e_basePlayerMsg.e_basemsg_addtili;
        }
        public static addTili getMe()
        {
            if (g_stance == null)
            {
                g_stance = new addTili();
            }
            return g_stance;
        }

        public override void handle(JObject jo)
        {
            // Any non-empty errormsg wins: it is shown in the message box and the stamina fields
            // in the same reply are ignored, so m_tili keeps its old value.
            string errormsg = string.Empty;
            if (jo["errormsg"] != null)
            {
                errormsg = jo["errormsg"].ToString();
            }
            if (errormsg != string.Empty)
            {
                ui_messageBox2.getMe().setString(errormsg);
                return;
            }

            string tillstr = (string)jo["tili"];
            string buy_tili = (string)jo["buy_tili"];

            // Missing fields count as 0, so a reply with only "tili":"5" sets m_tili to 5, and
            // "tili":"5" with "buy_tili":"3" sets it to 8; text that is not a number makes
            // Convert.ToInt32 throw.
            int tili = 0;
            int buy_t = 0;

            if (tillstr != null)
            {
                tili = Convert.ToInt32(tillstr);
            }
            if (buy_tili != null)
            {
                buy_t = Convert.ToInt32(buy_tili);
            }
            Account.getMe().m_tili = buy_t + tili;

        }

        public virtual void send(int tili)
        {
            JObject o1 = new JObject();
            //添加一个
            o1.Add(new JProperty("type", m_e_type));
            o1.Add(new JProperty("playid", Account.getMe().getPlayId().ToString()));
            o1.Add(new JProperty("tili", tili));
            sendData(o1.ToString());
        }
    }

    class deleteTili : basePlayerMsg
    {
        static deleteTili g_stance;
        public deleteTili()
        {
            m_e_type = e_basePlayerMsg.e_basemsg_deletetili;
        }
        public static deleteTili getMe()
        {
            if (g_stance == null)
            {
                g_stance = new deleteTili();
            }
            return g_stance;
        }

        /// <summary>
        /// The reply is treated as new totals rather than a change: after the same error check as
        /// addTili, m_tili is overwritten with tili plus buy_tili.
        /// </summary>
        public override void handle(JObject jo)
        {
            string errormsg = string.Empty;
            if (jo["errormsg"] != null)
            {
                errormsg = jo["errormsg"].ToString();
            }
            if (errormsg != string.Empty)
            {
                ui_messageBox2.getMe().setString(errormsg);
                return;
            }

            string tillstr = (string)jo["tili"];
            string buy_tili = (string)jo["buy_tili"];

            int tili = 0;
            int buy_t = 0;

            if (tillstr != null)
            {
                tili = Convert.ToInt32(tillstr);
            }
            if (buy_tili != null)
            {
                buy_t = Convert.ToInt32(buy_tili);
            }
            Account.getMe().m_tili = buy_t + tili;

        }

        public virtual void send(int tili)
        {
            JObject o1 = new JObject();
            //添加一个
            o1.Add(new JProperty("type", m_e_type));
            o1.Add(new JProperty("playid", Account.getMe().getPlayId().ToString()));
            o1.Add(new JProperty("tili", tili));
            sendData(o1.ToString());
        }
    }

    class getTili : basePlayerMsg
    {
        static getTili g_stance;
        public getTili()
        {
            m_e_type = e_basePlayerMsg.e_basemsg_gettili;
        }
        public static getTili getMe()
        {
            if (g_stance == null)
            {
                g_stance = new getTili();
            }
            return g_stance;
        }

        public override void handle(JObject jo)
        {
            string tillstr = (string)jo["tili"];
            string buy_tili = (string)jo["buy_tili"];
            // LimitTili is read with a capital L, and it overwrites m_Limittili only when present,
            // so a reply without it leaves the previous cap in place.
            string Limittili = (string)jo["LimitTili"];

            int tili = 0;
            int buy_t = 0;
            if (tillstr != null)
            {
                tili = Convert.ToInt32(tillstr);
            }
            if (buy_tili != null)
            {
                buy_t = Convert.ToInt32(buy_tili);
            }
            if (Limittili != null)
            {
                Account.getMe().m_Limittili = Convert.ToInt32(Limittili);
            }
            Account.getMe().m_tili = buy_t + tili;

        }

        /// <summary>
        /// Sends no amount; the reply fills m_tili and, when the field is present, m_Limittili.
        /// </summary>
        public virtual void send()
        {
            JObject o1 = new JObject();
            //添加一个
            o1.Add(new JProperty("type", m_e_type));
            o1.Add(new JProperty("playid", Account.getMe().getPlayId().ToString()));
            sendData(o1.ToString());
        }
    }
}
