/*
 * Relays a request to remove all sparks of one item from a player's AngelCreationPifuSkill_4v4
 * component. Send writes a player id and an item id; handle reads them back in that order and
 * calls RemoveAllSpark.
 */
using UnityEngine;
using Lidgren.Network;

internal class M4v4ClientMsgDestroyAllSpark : base4v4ClientMsg
{
    static M4v4ClientMsgDestroyAllSpark Instance = null;
    public M4v4ClientMsgDestroyAllSpark()
    {
        m_e_type = MSCommon.Mode4v4ServerMessageType.DestroyAllSpark;
    }
    public static M4v4ClientMsgDestroyAllSpark getMe()
    {
        if (Instance == null)
        {
            Instance = new M4v4ClientMsgDestroyAllSpark();
            return Instance;
        }
        return Instance;
    }

    public void Send(int playerid,int i)
    {
        NetOutgoingMessage reqmsg = createOutMessage();
        reqmsg.Write((short)(int)m_e_type);
        reqmsg.Write(playerid);
        reqmsg.Write(i);
        p4v4ClientMsgMgr.getMe().Writtenpackage(reqmsg);
    }
    public override void handle(NetIncomingMessage msg)
    {
        int playerid = msg.ReadInt32();
        Player_4v4 _player = p4v4ClientRoomMgr.getMe().getPlayer(playerid);
        // The item id is read even when the player is not found; an unknown player id simply ends
        // the handling.
        int itemid = msg.ReadInt32();
        if (_player == null)
            return;
        AngelCreationPifuSkill_4v4 _Skill 
            = _player.GetComponent<AngelCreationPifuSkill_4v4>();
        _Skill.RemoveAllSpark(itemid);
    }
}
