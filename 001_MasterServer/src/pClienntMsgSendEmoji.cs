/*
 * Sends an emoji chosen by the local player. SendEmoji writes the account's play ID and then the
 * emoji ID; handle reads both in the same order and shows the icon for that player in the fight
 * room UI.
 */
using Lidgren.Network;
using UnityEngine;

class pClienntMsgSendEmoji : basePClientMsg
{
    static pClienntMsgSendEmoji g_msglogin;

    public pClienntMsgSendEmoji()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_SendEmoji;
    }
    public static pClienntMsgSendEmoji getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new pClienntMsgSendEmoji();
        }
        return g_msglogin;
    }

    public void SendEmoji(int m_Enmojiid)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((short)m_e_type);
        msg.Write(Account.getMe().getPlayId());
        msg.Write(m_Enmojiid);
        clientMsgMgr.getMe().Writtenpackage(msg);
    }

    public override void handle(NetIncomingMessage msg)
    {
        int playId = msg.ReadInt32();
        int  EmojiIconID = msg.ReadInt32();
        // Both ints are read before this check, so the message is fully consumed even when there
        // is no fight room and nothing is shown.
        if (!ui_fightRoom.getMe())
        {
            return;
        }
        ui_fightRoom.getMe().m_EmojiUI.ShowEmoji(EmojiIconID, playId);
    }
}
