/*
 * Singleton message that asks the server to remove num units of an item given by a type string and
 * an id. Its request layout matches msg_addItem field for field and differs only in message type.
 * handle reads nothing from the reply, so unlike msg_addItem it triggers no weapon refetch.
 */
using MasterServer;
using Newtonsoft.Json.Linq;

namespace MasterServer
{
    internal class msg_removeItem : basePlayerMsg
    {
        
        private static msg_removeItem g_stance=null;
        public  msg_removeItem()
        {
            m_e_type = e_basePlayerMsg.e_basemsg_removeitem;
            
        }
        public static msg_removeItem getMe()
        {
            if (g_stance == null)
            {
                g_stance = new msg_removeItem();
            }
            return g_stance;
        }

        override public void handle(JObject jo)
        {

            string errormsg = string.Empty;
            if (jo["errormsg"] != null)
            {
                
            }
            if (jo["data"] != null)
            {
               
            }
        }

       
        /// <summary>
        /// id and num are added as JSON numbers, not strings.
        /// </summary>
        public void send(string type, int id, int num)
        {
            JObject o = new JObject();
            o.Add(new JProperty("type", m_e_type));
            o.Add(new JProperty("playid", Account.getMe().getPlayId().ToString()));
            o.Add(new JProperty("type_item", type));
            o.Add(new JProperty("id_item", id));
            o.Add(new JProperty("num_item", num));
            sendData(o.ToString());
        }
    }
}
