/*
 * Tells the platform server that a player left a room, sending the message type, the room id and
 * the player id. handle ignores any message of this type that comes back.
 */
using Newtonsoft.Json.Linq;

namespace MasterServer
{  
    class msgplayExitRoom : baseMsg
    {
        static msgplayExitRoom g_msgplayExit = null;
        //是否登陆成功；
        public bool m_islogin = false;
        public msgplayExitRoom()
        {
            m_e_type = e_baseMsg.e_basemsg_playexitRoom;
        }
        public static msgplayExitRoom getMe()
        {
            if (g_msgplayExit == null)
            {
                g_msgplayExit = new msgplayExitRoom();
            }
            return g_msgplayExit;
        }
        public override void handle(JObject jo)
        {

        }

        /// <summary>
        /// The field order matches msgplayAdd_LoginServer.send, so both messages carry roomid and
        /// playid under the same names.
        /// </summary>
        public virtual void send(int playid, string roomid)
        {
            JObject posttext = new JObject();
            posttext.Add(new JProperty("type", m_e_type));
            posttext.Add(new JProperty("roomid", roomid));
            posttext.Add(new JProperty("playid", playid));
            sendData(posttext.ToString());
        }
    }

}
