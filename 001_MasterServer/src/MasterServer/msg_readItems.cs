/*
 * Singleton message that sends a read-items request carrying the message type and play id. Its
 * handle checks errormsg and data but acts on neither, so the reply changes no state here.
 */
using MasterServer;
using Newtonsoft.Json.Linq;
using MSCommon;

namespace MasterServer
{
    internal class msg_readItems : basePlayerMsg
    {
        
        private static msg_readItems g_stance=null;
        public  msg_readItems()
        {
            m_e_type = e_basePlayerMsg.e_basemsg_readitem;
            
        }
        public static msg_readItems getMe()
        {
            if (g_stance == null)
            {
                g_stance = new msg_readItems();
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
        /// The play id is converted to a string before being added, as in every other message in
        /// this folder.
        /// </summary>
        public void send()
        {
            JObject o = new JObject();
            o.Add(new JProperty("type", m_e_type));
            o.Add(new JProperty("playid", Account.getMe().getPlayId().ToString()));
            sendData(o.ToString());
        }
    }
}
