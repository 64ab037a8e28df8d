/*
 * Handles the push saying the waiting room was dissolved; its payload is not read.
 */
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    /// <summary>
    /// 服务器推送：4v4 等待房间已解散，还在等待界面的玩家退出房间
    /// </summary>
    class _4v4DestroyRoom : basePlayerMsg
    {
        static _4v4DestroyRoom g_stance = null;

        public _4v4DestroyRoom()
        {
            m_e_type = e_basePlayerMsg.e_4v4destroyroom;
        }

        public static _4v4DestroyRoom getMe()
        {
            if (g_stance == null)
                g_stance = new _4v4DestroyRoom();
            return g_stance;
        }

        public override void handle(JObject jo)
        {
            logMgr.log("4v4房间已解散");
            // A player who is not on the waiting screen gets only the log line, with no exit and
            // no message box.
            if (!ui_4v4Pipei.isShow())
                return;
            // The room screen is left first, and the message box is raised after that.
            ui_4v4Pipei.getMe().onExitroom();
            ui_messageBox2.ShowOrHide(true);
            ui_messageBox2.getMe().setString("房间已解散");
        }
    }
}
