/*
 * Handler for the connect-room message type: replies are ignored, and send builds a JSON object
 * with this type, the server id from CommonConstants, the given text and the player id, then hands
 * it to sendData.
 */
using Newtonsoft.Json.Linq;


namespace _4v4
{
    class Connect4v4Room : _4v4LSBaseMsg
    {

        static Connect4v4Room g_msglogin = null;

        public bool m_isGetServerID = false;


        public Connect4v4Room()
        {
            m_e_type = e_baseMsg.e_basemsg_connectRoom;
        }

        public static Connect4v4Room getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new Connect4v4Room();
            }
            return g_msglogin;
        }





        public override void handle(JObject jo)
        {

        }

        public override void loop()
        {
        }


        public virtual void send(string playid,string msg)
        {
            JObject jo = new JObject();

            // The enum type is written as its number, matching how _4v4LSMsgMgr reads "type" back.
            jo.Add(new JProperty("type",this.m_e_type));
            jo.Add(new JProperty("id", CommonConstants.m_ServerId));
            jo.Add(new JProperty("msg",msg));
            jo.Add(new JProperty("playid", playid));
            sendData(jo.ToString());
        }
    }






}
