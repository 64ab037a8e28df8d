/*
 * Singleton registered for client_logic_AddGoldExp; it ignores incoming messages of that type and
 * only broadcasts settlement results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lidgren.Network;

namespace PSERVER
{
    class pServerMsgAddGoldExp : basePServerMsg
    {
        static pServerMsgAddGoldExp Instance;
        public pServerMsgAddGoldExp()
        {
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_AddGoldExp;
        }

        public static pServerMsgAddGoldExp getMe()
        {
            if (Instance == null)
            {
                Instance = new pServerMsgAddGoldExp();
            }
            return Instance;
        }

        public override void handle(NetIncomingMessage msg)
        {
        }

        /// <summary>
        /// Layout is an Int16 type, an Int32 entry count, then playid, exp and gold for each entry.
        /// For example, two entries give the type, 2 and six values. The message goes to every
        /// player with no local echo.
        /// </summary>
        public void Send(List<PlayerSettleInfo> list)
        {

            NetOutgoingMessage m = createOutMessage();
            m.Write((short)m_e_type);
            m.Write(list.Count);
            for(int i =0;i< list.Count;i++)
            {
                m.Write(list[i].playid);
                m.Write(list[i].exp);
                m.Write(list[i].gold);
            }
            sendMsgToAll(m);
        }
    }
}
