/*
 * Logs the client into a room server and reports the result. login() sends the player's id and
 * profile fields and marks the attempt as started, and Update times the attempt out after 3
 * seconds. handle() reads the server's reply: if entry is refused it closes the connection,
 * otherwise it switches to DaLuanDou mode and, when a room exists, requests its map through
 * pClientMsgGetMapInfo. getMe creates one shared instance on first call.
 */
using UnityEngine;
using Lidgren.Network;


class clientMsgLogin : basePClientMsg
{
    static clientMsgLogin g_msglogin = null;

    /// <summary>
    /// Set once the server accepts the login; while it is true, login() sends nothing and Update
    /// skips the timeout.
    /// </summary>
    public bool m_islogin_pclient = false;
    bool startlogin = false;
    /// <summary>
    /// Seconds since login() sent the request; reset when a reply arrives or the timeout fires.
    /// </summary>
    float time = 0;
    public bool m_islogining = false;
    public clientMsgLogin()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_server_login;
    }
    public static clientMsgLogin getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new clientMsgLogin();
        }

        return g_msglogin;
    }

    /// <summary>
    /// After login() sends, the attempt fails once more than 3 seconds of frame time pass without
    /// handle() running: the connection is dropped, the connecting UI is hidden and a failure
    /// message is shown.
    /// </summary>
    public override void Update()
    {
        if (m_islogin_pclient)
            return;
        if (!startlogin)
            return;
        time += Time.deltaTime;
        if (time > 3)
        {
            startlogin = false;
            time = 0;
            pClientMgr.getMe().shutdown(false);
            ui_netConnecting.ShowOrHide(false);
            ui_messageBox2.getMe().setString("登录房间失败！请尝试切换wifi,或使用4G。");
        }
    }

    public bool login()
    {
        // Repeat calls while logging in or already logged in return true without sending another
        // request.
        if (m_islogining)
            return true;
        if (m_islogin_pclient == true)
            return true;
        logMgr.log(" login PServer ");
        NetOutgoingMessage msg = createOutMessage();

        // The server must read the fields in this order: type, play id, name, then the getCurPifu,
        // m_touxiang and m_playerlevel values.
        msg.Write((short)m_e_type);
        msg.Write(Account.getMe().getPlayId());
        msg.Write(Account.getMe()._PlayerName);
        msg.Write(DataMgr.getMe().getCurPifu());
        msg.Write(Account.getMe().m_touxiang);
        msg.Write(Account.getMe().m_playerlevel);
        
        clientMsgMgr.getMe().Writtenpackage(msg);

        startlogin = true;
        ui_netConnecting.setString("登录房间中...");
        return true;
    }

    public override void handle(NetIncomingMessage msg)
    {
        m_islogin_pclient = true;
        startlogin = false;
        time = 0;
         // The reply carries two booleans, whether a room exists and whether this player may
         // enter; a refusal clears the login flag and closes the connection.
         bool ishaveroom = msg.ReadBoolean();
        bool isCanEnter = msg.ReadBoolean();
        if(isCanEnter == false)
        {
            m_islogin_pclient = false;
            pClientMgr.getMe().shutdown(false);
            ui_messageBox2.getMe().setString("房间已满，请重新匹配！");
            ui_netConnecting.ShowOrHide(false);
        }
        else
        {

            Singleton<xj_GameManager>.getMe().ChangeMode(GameMode.DaLuanDou);
            ui_netConnecting.setString("登录成功,切换地图...");
            logMgr.log("登录 PServer ok！");
            // Without a room, no map info is requested, but the mode change above still takes
            // effect.
            if (ishaveroom == false)
                return;
            pClientMsgGetMapInfo.getMe().GetMap();
        }
    }
}
