/*
 * Emoji message: SendEmoji sends the local account's player id and the emoji id, and handle shows
 * that emoji for that player in the fight room UI.
 */
using UnityEngine;
using Lidgren.Network;
using MSCommon;

class M4v4ClienntMsgSendEmoji : base4v4ClientMsg
{
    private static M4v4ClienntMsgSendEmoji g_msglogin;
    public M4v4ClienntMsgSendEmoji()
    {
        m_e_type = Mode4v4ServerMessageType.SendEmoji;
    }
    public static M4v4ClienntMsgSendEmoji getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new M4v4ClienntMsgSendEmoji();
        }
        return g_msglogin;
    }
    public void SendEmoji(int m_Enmojiid)
    {
        NetOutgoingMessage write_msg = createOutMessage();
        write_msg.Write((short)m_e_type);
        write_msg.Write(Account.getMe().getPlayId());
        write_msg.Write(m_Enmojiid);
        p4v4ClientMsgMgr.getMe().Writtenpackage(write_msg);
    }
    public override void handle(NetIncomingMessage msg)
    {
        int nplayerid = msg.ReadInt32();
        int m_Enmojiid = msg.ReadInt32();
        // Skipped when the fight room UI is absent or destroyed, since Unity's object check treats
        // both as false.
        if (!ui_4v4fightRoom.getMe())
        {
            return;
        }
        ui_4v4fightRoom.getMe().m_EmojiUI.ShowEmoji(m_Enmojiid, nplayerid);
    }
}
