/*
 * Chat message: SendStrToServer sends the local account's player id and the text. handle passes
 * both to OntypingBtnEndClick_callback, which shows the text in a chat tip for that player.
 */
using UnityEngine;
using Lidgren.Network;
using MSCommon;


class M4v4ClientMsgChat : base4v4ClientMsg
{
    private static M4v4ClientMsgChat g_msglogin;
    public M4v4ClientMsgChat()
    {
        m_e_type = Mode4v4ServerMessageType.client_logic_playTalk;
    }
    public static M4v4ClientMsgChat getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new M4v4ClientMsgChat();
        }
        return g_msglogin;
    }
    public override void shutdown()
    {
        g_msglogin = null;
    }
    public void SendStrToServer(string str)
    {
        NetOutgoingMessage write_msg = createOutMessage();
        write_msg.Write((short)m_e_type);
        write_msg.Write(Account.getMe().getPlayId());
        write_msg.Write(str);
        p4v4ClientMsgMgr.getMe().Writtenpackage(write_msg);
    }
    public override void handle(NetIncomingMessage msg)
    {
        int nplayerid = msg.ReadInt32();
        string buf = msg.ReadString();
        OntypingBtnEndClick_callback(nplayerid, buf);
    }

    public void OntypingBtnEndClick_callback(int playid, string saydata)
    {
        // Empty text shows no tip, but the input bar flag below is still cleared.
        if (saydata.Length > 0)
        {
            GameObject chatTip = Singleton<UIManager>.Instance.GetChatTipObj();
            // The tip gets its player id first, then its content from the received text.
            chatTip.GetComponent<ui_tipChat>().m_playid = playid;
            chatTip.GetComponent<ui_tipChat>().InitContent(saydata);
        }
        // Cleared on every chat message that arrives, whoever sent it.
        InputBtn.m_Canshowbar = false;
    }
}
