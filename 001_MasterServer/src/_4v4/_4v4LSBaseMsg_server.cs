/*
 * Handlers for each message exchanged with the management server, each a singleton carrying its
 * own type. Login registers this server's p2p address and, on reply, takes the returned id as both
 * server id and room id. The room update reports the current player list. The award, gold and
 * score messages carry end-of-match results for one player, the score reply updates Account's
 * ladder score, and _4v4diaoxian sends only a player id. Every send builds a JObject with a "type"
 * field and passes its text to sendData.
 */
using Newtonsoft.Json.Linq;
using System;
using UnityEngine;


namespace _4v4
{
    //收到账户登陆回调
    class _4v4LSHLogin : _4v4LSBaseMsg
    {

        static _4v4LSHLogin g_msglogin = null;

        /// <summary>
        /// The websocket manager clears both flags when the socket closes, so a new connection logs
        /// in again.
        /// </summary>
        public bool m_islogin = false;        //是否成功
        public bool m_islogining = false;        //是否正在登陆


        public _4v4LSHLogin()
        {
            m_e_type = e_baseMsg.e_basemsg_login;
        }

        public static _4v4LSHLogin getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new _4v4LSHLogin();
            }
            return g_msglogin;
        }





        public override void handle(JObject jo)
        {
            m_islogin = true;
            m_islogining = false;

            // The reply's id must be a numeric string; otherwise Convert.ToInt32 throws, after the
            // flags above have already changed.
            string _id = jo["id"].ToString();
            int id = Convert.ToInt32(_id);

            // The same id becomes the room id, so the room update reports matching roomid and
            // serverid.
            CommonConstants.m_ServerId = id;
            CommonConstants.m_roomId = id;

            logMgr.log("登陆4v4管理服务器成功！");
        }


        public override void loop()
        {

        }


        public virtual void send()
        {
            // Only one login request is outstanding at a time; the flag is cleared by a reply or
            // by the socket closing.
            if(m_islogining)
            {
                return;
            }
            m_islogining = true;

            JObject jo = new JObject();

            jo.Add(new JProperty("type", this.m_e_type));

            jo.Add(new JProperty("ip", CommonConstants.Serverip_p2p));
            jo.Add(new JProperty("port", CommonConstants.ServerPort_p2p));

            logMgr.log(" 注册 4v4服务器 ip   websocket login" + jo.ToString());
            sendData(jo.ToString());
        }
    }


	class _4v4LSUpdataRoom : _4v4LSBaseMsg
	{
		static _4v4LSUpdataRoom g_msgRegRoom = null;
		private float m_sendtime = 0f;

		public _4v4LSUpdataRoom()
		{
			m_e_type = e_baseMsg.e_basemsg_updataRoom;
		}

		public static _4v4LSUpdataRoom getMe()
		{
			if(g_msgRegRoom == null)
			{
				g_msgRegRoom = new _4v4LSUpdataRoom();
			}
			return g_msgRegRoom;
		}





		public override void handle(JObject jo)
		{

		}

		public override void loop()
		{

		}


		public virtual void send()
		{

            JObject jo = new JObject();
            jo.Add(new JProperty("type", m_e_type));
            jo.Add(new JProperty("roomid", CommonConstants.m_roomId));
            // The server id is sent as a string, while roomid stays a number.
            string sserviceid = CommonConstants.m_ServerId+"";
            jo.Add(new JProperty("serverid", sserviceid));


            jo.Add(new JProperty("playerSize", p4v4ClientRoomMgr.getMe().m_roomplayerMap.Count));
            for (int i = 0; i < p4v4ClientRoomMgr.getMe().m_roomplayerMap.Count; i++)
            {
                Player_4v4 ps = p4v4ClientRoomMgr.getMe().m_roomplayerMap.getDataByIndex(i);
                // One property per player, named and valued by the player id, e.g. players 7 and
                // 12 add "7": 7 and "12": 12; a repeated id would make JObject.Add throw.
                jo.Add(new JProperty("" + ps.m_playid, ps.m_playid));
            }


            sendData(jo.ToString());
		}
	}


    class _4v4ResultofAward : _4v4LSBaseMsg
    {

        static _4v4ResultofAward g_stance = null;

        public _4v4ResultofAward()
        {
            m_e_type = e_baseMsg.e_4v4resultAward;
        }

        public static _4v4ResultofAward getMe()
        {
            if (g_stance == null)
            {
                g_stance = new _4v4ResultofAward();
            }
            return g_stance;
        }


        public override void handle(JObject jo)
        {
            string data = (string)jo["data"]["id"];
            string data1 = (string)jo["data"]["type"];
            string data2 = (string)jo["data"]["num"];

            if (data != null && data1 != null && data2 != null)
            {

            }
        }

        public virtual void send(string weaponid,int playerid)
        {
            JObject jo = new JObject();

            jo.Add(new JProperty("type", m_e_type));
            // The player id is sent as a string, and weaponid is the weapon enum's name.
            jo.Add(new JProperty("playid", playerid + ""));
            jo.Add(new JProperty("weaponid", weaponid));
            sendData(jo.ToString());
        }
    }

    class _4v4SaveGold : _4v4LSBaseMsg
    {

        static _4v4SaveGold g_stance = null;

        public _4v4SaveGold()
        {
            m_e_type = e_baseMsg.e_4v4SaveGold;
        }

        public static _4v4SaveGold getMe()
        {
            if (g_stance == null)
            {
                g_stance = new _4v4SaveGold();
            }
            return g_stance;
        }


        public override void handle(JObject jo)
        {
            string data = (string)jo["data"];
            if (data != null)
            {
            }
        }

        public virtual void send(int playid, int gold)
        {
            JObject jo = new JObject();

            jo.Add(new JProperty("type", m_e_type));
            // Gold is the signed per-match total, between -100 and 100 as kept by
            // M4v4ServerRoomPlayer.
            jo.Add(new JProperty("playid", playid + ""));
            jo.Add(new JProperty("gold", gold));
            sendData(jo.ToString());
        }
    }



    class _4v4SaveScore : _4v4LSBaseMsg
    {

        static _4v4SaveScore g_stance = null;

        public _4v4SaveScore()
        {
            m_e_type = e_baseMsg.e_4v4SaveScore;
        }

        public static _4v4SaveScore getMe()
        {
            if (g_stance == null)
            {
                g_stance = new _4v4SaveScore();
            }
            return g_stance;
        }


        public override void handle(JObject jo)
        {
            string data = (string)jo["data"];
            if (data != null)
            {
                // The reply's data must be a numeric string; it replaces Account's stored ladder
                // score.
                Account.getMe().m_4v4LadderScore = Convert.ToInt32(data);
            }
        }

        public virtual void send(int score , int playerid)
        {
            JObject jo = new JObject();

            jo.Add(new JProperty("type", m_e_type));
            jo.Add(new JProperty("playid", playerid+""));
            // The absolute new score is sent, not the change.
            jo.Add(new JProperty("score", score));
            sendData(jo.ToString());
        }
    }


    class _4v4diaoxian : _4v4LSBaseMsg
    {
        static _4v4diaoxian g_msgRegRoom = null;

        public _4v4diaoxian()
        {
            m_e_type = e_baseMsg.e_4v4diaoxian;
        }

        public static _4v4diaoxian getMe()
        {
            if (g_msgRegRoom == null)
            {
                g_msgRegRoom = new _4v4diaoxian();
            }
            return g_msgRegRoom;
        }





        public override void handle(JObject jo)
        {

        }

        public virtual void send(int playid)
        {

            JObject jo = new JObject();
            jo.Add(new JProperty("type", m_e_type));
    
            // Only the player id is sent, as a string.
            jo.Add(new JProperty("playid", playid+""));

            sendData(jo.ToString());
        }
    }
}
