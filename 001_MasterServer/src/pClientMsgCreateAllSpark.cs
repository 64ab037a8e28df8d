/*
 * Relays spark creation for AngelCreationPifuSkill. Send writes a player id and a 2D position.
 * handle finds that player's AngelCreationPifuSkill component and calls CreateAllSpark with the
 * position. Messages for unknown players, or for players without that component, are dropped.
 */
using Lidgren.Network;
using UnityEngine;

class pClientMsgCreateAllSpark : basePClientMsg
{
    static pClientMsgCreateAllSpark Instance = null;

    public pClientMsgCreateAllSpark()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_CreateAllSpark;
    }

    public static pClientMsgCreateAllSpark getMe()
    {
        if (Instance == null)
        {
            Instance = new pClientMsgCreateAllSpark();
        }
        return Instance;
    }

    public void Send(int playerid, Vector3 pos)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((short)m_e_type);
        msg.Write(playerid);
        // Only x and y are sent, so z never goes on the wire.
        msg.Write(pos.x);
        msg.Write(pos.y);
        clientMsgMgr.getMe().Writtenpackage(msg);
    }

    public override void handle(Lidgren.Network.NetIncomingMessage msg)
    {
        Vector3 pos;
        int playerid = msg.ReadInt32();
        pos.x = msg.ReadFloat();
        pos.y = msg.ReadFloat();
        // Depth is fixed on receipt, so a sent position (4, 2, 7) arrives as (4, 2, -1).
        pos.z = -1;

        player _player = Singleton<pClientRoomMgr>.getMe().getPlayer(playerid);
        if (_player == null)
        {
            return;
        }
        AngelCreationPifuSkill _AngelCreationPifuSkill = _player.GetComponent<AngelCreationPifuSkill>();
        if (_AngelCreationPifuSkill == null)
        {
            return;
        }
        _AngelCreationPifuSkill.CreateAllSpark(pos);
    }
}
