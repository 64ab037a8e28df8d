/*
 * Logs the player into the 4v4 room and switches to the fight scene. login sends the play id,
 * name, current pifu, touxiang, level and ladder score, unless a login is already done or in
 * progress. handle sets both flags and changes to the 4v4 scene; once loading finishes, it reports
 * the map change through M4v4ClientMsgChange4v4MapOk.
 */
using UnityEngine;
using Lidgren.Network;

internal class M4v4ClientMsgLogin : base4v4ClientMsg
{
    static M4v4ClientMsgLogin g_msglogin = null;
    public M4v4ClientMsgLogin()
    {
        m_e_type = MSCommon.Mode4v4ServerMessageType.client_logic_login;
    }
    public static M4v4ClientMsgLogin getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new M4v4ClientMsgLogin();
            return g_msglogin;
        }
        return g_msglogin;
    }
    /// <summary>
    /// Only handle sets these flags. They live on the singleton, so shutdown's reset of the
    /// instance lets a later login send again.
    /// </summary>
    public bool m_islogin;
    public bool m_islogining;

    public override void shutdown()
    {
        g_msglogin = null;
    }
    public bool login()
    {
        if (m_islogining)
        {
            return true;
        }
        if (m_islogin)
        {
            return true;
        }
        NetOutgoingMessage reqmsg = createOutMessage();
        reqmsg.Write((short)(int)m_e_type);
        reqmsg.Write(Account.getMe().getPlayId());
        reqmsg.Write(Account.getMe()._PlayerName);
        reqmsg.Write((string)DataMgr.getMe().getCurPifu());
        reqmsg.Write((string)Account.getMe().m_touxiang);
        reqmsg.Write((int)Account.getMe().m_playerlevel);
        reqmsg.Write((int)Account.getMe().m_4v4LadderScore);
        p4v4ClientMsgMgr.getMe().Writtenpackage(reqmsg);
        return true;
    }

    public override void handle(NetIncomingMessage msg)
    {
        m_islogining = true;
        m_islogin = true;

        ui_netConnecting.setString("切换场景中...");
        Singleton<ScenesMgr>.getMe().chanageScene("切换4v4地图", "4v4", E_SceneType.e_4v4FightRoom, OnLoadScenesCallBack);

    }
    void OnLoadScenesCallBack()
    {
        M4v4ClientMsgChange4v4MapOk.getMe().SendChange4v4MapOk(Account.getMe().getPlayId());
    }
}
