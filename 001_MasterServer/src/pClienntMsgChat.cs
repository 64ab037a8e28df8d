/*
 * Carries in-match chat text. SendStrToServer writes the type, the local player's ID and the
 * string; handle reads the ID and the string back in that order and shows a chat tip for that
 * player.
 */
using Lidgren.Network;
using UnityEngine;

class pClienntMsgChat : basePClientMsg
{
    static pClienntMsgChat g_msglogin;
    public pClienntMsgChat()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_playTalk;
    }
    public static pClienntMsgChat getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new pClienntMsgChat();
        }
        return g_msglogin;
    }

    public void SendStrToServer(string str)
    {
        NetOutgoingMessage msg = createOutMessage();
        // No message is sent when createOutMessage yields null.
        if (msg == null)
        {
            return;
        }
        msg.Write((short)m_e_type);
        msg.Write(PlayerMgr.getMySelfPlayId());
        msg.Write(str);

        clientMsgMgr.getMe().Writtenpackage(msg);
    }
    public override void handle(NetIncomingMessage msg)
    {
        int playId = msg.ReadInt32();
        string str = msg.ReadString();
        OntypingBtnEndClick_callback(playId,str);
    }
    /// <summary>
    /// Empty text shows no tip, but InputBtn.m_Canshowbar is cleared either way.
    /// </summary>
    public void OntypingBtnEndClick_callback(int playid,string saydata)
    {
        if (saydata.Length > 0)
        {
            GameObject fightui = Singleton<UIManager>.Instance.GetChatTipObj();
            fightui.GetComponent<ui_tipChat>().m_playid = playid;
            fightui.GetComponent<ui_tipChat>().InitContent(saydata);
        }
        InputBtn.m_Canshowbar = false;
    }
}
