/*
 * Sends a hit-point value for a player and applies received ones. The message is the player id
 * followed by the hp, both as 32-bit ints. handle sets that value on the player's health handler
 * if the player is found in the room.
 */
using UnityEngine;
using Lidgren.Network;
using MSCommon;

class pClientMsgPlayerSendMyHp : basePClientMsg
{
    static pClientMsgPlayerSendMyHp Instance = null;

    public pClientMsgPlayerSendMyHp()
    {
        m_e_type = DaluandouServerMessageType.client_logic_PlayerHP;
    }

    public static pClientMsgPlayerSendMyHp getMe()
    {
        if (Instance == null)
        {
            Instance = new pClientMsgPlayerSendMyHp();
        }
        return Instance;
    }

    public void SendMsgToPServer(int hp, int playerid)
    {
        NetOutgoingMessage nom = createOutMessage();

        if (null != nom)
        {
            nom.Write((short)m_e_type);
            nom.Write(playerid);
            nom.Write(hp);
            clientMsgMgr.getMe().Writtenpackage(nom);
        }
    }

    public override void handle(NetIncomingMessage msg)
    {
        int playerid = msg.ReadInt32();
        int num = msg.ReadInt32();
        player mPlayer = Singleton<pClientRoomMgr>.Instance.getPlayer(playerid);
        // Unknown ids are ignored.
        if (mPlayer != null)
        {
            mPlayer.m_healthHandle.setHp(num);
        }
    }
}
