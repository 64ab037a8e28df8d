/*
 * Relays spark removal for AngelCreationPifuSkill. Send writes a player id and an int i. handle
 * passes i unchanged to RemoveAllSpark on that player's AngelCreationPifuSkill component. Unknown
 * players and players without the component are skipped.
 */
using Lidgren.Network;
using UnityEngine;

class pClientMsgDestroyAllSpark : basePClientMsg
{
    static pClientMsgDestroyAllSpark Instance = null;

    public pClientMsgDestroyAllSpark()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_DestroyAllSpark;
    }

    public static pClientMsgDestroyAllSpark getMe()
    {
        if (Instance == null)
        {
            Instance = new pClientMsgDestroyAllSpark();
        }
        return Instance;
    }

    public void Send(int playerid, int i)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((short)m_e_type);
        msg.Write(playerid);
        msg.Write(i);
        clientMsgMgr.getMe().Writtenpackage(msg);
    }

    public override void handle(Lidgren.Network.NetIncomingMessage msg)
    {
        int playerid = msg.ReadInt32();
        int i = msg.ReadInt32();
        // Both ints are read before the lookups, so a message that is dropped has still been fully
        // read.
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
        _AngelCreationPifuSkill.RemoveAllSpark(i);
    }
}
