/*
 * Player message for dissolving a 4v4 room: send writes this message's type and the given room id
 * as JSON and passes it to sendData, while incoming messages of this type are ignored.
 */
using Newtonsoft.Json.Linq;

namespace MasterServer
{
    class _4v4DissolveRoom : basePlayerMsg
    {

        static _4v4DissolveRoom g_msglogin = null;


        public _4v4DissolveRoom()
        {
            m_e_type = e_basePlayerMsg.e_4v4dissolveroom;
        }

        public static _4v4DissolveRoom getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new _4v4DissolveRoom();
            }
            return g_msglogin;
        }


        public override void handle(JObject jo)
        {

        }


        public virtual void send(string roomid)
        {
            JObject jo = new JObject();
            jo.Add(new JProperty("type",this.m_e_type));
            jo.Add(new JProperty("roomid",roomid));
            sendData(jo.ToString());
        }
    }
}
