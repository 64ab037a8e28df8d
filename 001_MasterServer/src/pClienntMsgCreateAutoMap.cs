/*
 * Receives a map seed string and writes it straight into the static MapGenerator.seed, replacing
 * any earlier value; this class has no send method of its own.
 */
using Lidgren.Network;
using UnityEngine;

class pClienntMsgCreateAutoMap : basePClientMsg
{
    static pClienntMsgCreateAutoMap g_msglogin;
    public pClienntMsgCreateAutoMap()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_createAutoMap;
    }
    public static pClienntMsgCreateAutoMap getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new pClienntMsgCreateAutoMap();
        }
        return g_msglogin;
    }

    public override void handle(NetIncomingMessage msg)
    {
        MapGenerator.seed = msg.ReadString();
    }

}
