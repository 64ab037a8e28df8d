/*
 * Spawns a bomb prefab at a 2D position. SendToServer writes the type and the x and y floats, then
 * spawns the bomb locally. handle reads the same two floats from a received message and spawns a
 * bomb at that spot.
 */
using Lidgren.Network;
using UnityEngine;

class pClientCreateBoomDan : basePClientMsg
{
    static pClientCreateBoomDan g_msglogin;


    public pClientCreateBoomDan()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_creatboom;
    }
    public static pClientCreateBoomDan getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new pClientCreateBoomDan();
        }
        return g_msglogin;
    }


    public void SendToServer(float posx, float posy)
    {

        NetOutgoingMessage msg = createOutMessage();

        if (msg == null)
        {
            return;
        }
        msg.Write((short)m_e_type);

        msg.Write(posx);
        msg.Write(posy);
        clientMsgMgr.getMe().Writtenpackage(msg);
        // The local bomb is created only after the message is queued, so a null createOutMessage
        // result means there is neither a send nor a spawn.
        createBoom(posx, posy);
    }


    public override void handle(NetIncomingMessage msg)
    {
        float posx = msg.ReadFloat();
        float posy = msg.ReadFloat();
        createBoom(posx, posy);
    }

    public void createBoom(float posx, float posy)
    {
        // z is always 0 and the rotation is identity, so only x and y travel over the network.
        PrefabsMgr.getMe().createPrefabObj("Prefabs/Scene/boom/BoomDidan", new Vector3(posx, posy, 0), Quaternion.identity);

    }
}
