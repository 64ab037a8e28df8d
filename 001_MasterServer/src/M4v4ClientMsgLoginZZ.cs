/*
 * Performs the step before the room login. login sends the play id plus the room server's address
 * and port through sendMsgToPServer rather than Writtenpackage. handle disconnects on a false
 * reply and otherwise continues with M4v4ClientMsgLogin.login.
 */
using UnityEngine;
using Lidgren.Network;

internal class M4v4ClientMsgLoginZZ : base4v4ClientMsg
{
    static M4v4ClientMsgLoginZZ g_msglogin = null;
    public M4v4ClientMsgLoginZZ()
    {
        m_e_type = MSCommon.Mode4v4ServerMessageType.client_logic_loginzz;
    }
    public static M4v4ClientMsgLoginZZ getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new M4v4ClientMsgLoginZZ();
            return g_msglogin;
        }
        return g_msglogin;
    }

    /// <summary>
    /// Update is overridden with an empty body, so no per-frame work runs for this message.
    /// </summary>
    public override void Update()
    {
    }
    public bool login(int _playid, string roomserverip , int roomserverport)
    {
        ui_netConnecting.setString("登录房间中...");
        logMgr.log("登录房间中...IP：" + roomserverip);
        logMgr.log("登录房间中...port:" + roomserverport);
        NetOutgoingMessage reqmsg = createOutMessage();
        reqmsg.Write((short)(int)m_e_type);
        reqmsg.Write(_playid);
        reqmsg.Write(roomserverip);
        reqmsg.Write(roomserverport);
        p4v4ClientMsgMgr.getMe().sendMsgToPServer(reqmsg);
        return true;
    }

    public override void handle(NetIncomingMessage msg)
    {
        bool isok = msg.ReadBoolean();
        if (isok==false)
        {
            Singleton<p4v4ClientMgr>.getMe().onDisconnected(null);
        }
        else
        {
            M4v4ClientMsgLogin.getMe().login();
        }

        logMgr.log("登录中专服务器成功!");
    }
}
