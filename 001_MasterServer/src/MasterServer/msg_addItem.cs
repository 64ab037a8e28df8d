/*
 * Singleton message that asks the server to add num units of an item, identified by a type string
 * and an id, to the current player. handle ignores errors. When the reply has data, it calls
 * msg_updateWeapon.send with "weapon", so the owned-weapon list is refetched whatever item type
 * was added.
 */
using MasterServer;
using Newtonsoft.Json.Linq;

namespace MasterServer
{
    internal class msg_addItem : basePlayerMsg
    {
        
        private static msg_addItem g_stance=null;
        public  msg_addItem()
        {
            m_e_type = e_basePlayerMsg.e_basemsg_additem;
            
        }
        public static msg_addItem getMe()
        {
            if (g_stance == null)
            {
                g_stance = new msg_addItem();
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
                
                msg_updateWeapon.getMe().send("weapon");
              
               
            }
           
        }

       
        /// <summary>
        /// Fields go out as type_item, id_item and num_item. id and num are JSON numbers, while
        /// play id is sent as a string.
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
