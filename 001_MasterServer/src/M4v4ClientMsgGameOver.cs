/*
 * Shows the 4v4 end-of-match results and then leaves the room. handle reads both scores and one
 * record per player, then sorts the records into two lists by team. It shuts the 4v4 client
 * manager down and fills the settlement UI. Finally it starts a timer that tells the master server
 * to exit and dissolve the room, then offers a return to the Home scene.
 */
using System.Collections.Generic;
using UnityEngine;
using Lidgren.Network;

internal class M4v4ClientMsgGameOver : base4v4ClientMsg
{
    static M4v4ClientMsgGameOver g_msglogin = null;
    public M4v4ClientMsgGameOver()
    {
        m_e_type = MSCommon.Mode4v4ServerMessageType.GameOver;
    }
    public static M4v4ClientMsgGameOver getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new M4v4ClientMsgGameOver();
            return g_msglogin;
        }
        return g_msglogin;
    }

    public override void shutdown()
    {
        g_msglogin = null;
    }
    public override void handle(NetIncomingMessage msg)
    {

        List<settle_4v4> settle_1 = new List<settle_4v4>();
        List<settle_4v4> settle_2 = new List<settle_4v4>();
        // The first score read is passed to Update4v4Settle last, and the second one just before
        // it, after the two player lists.
        int mescore = msg.ReadInt32();
        int otherscore = msg.ReadInt32();
        // Each record is read in a fixed order: team byte, id, name, level, touxiang string, gold,
        // kills, deaths, three weapon types, MVP and SVP flags, ladder score, then its change.
        int num = msg.ReadByte();
        for (int i = 0; i < num; ++i)
        {
            ETeam eTeam = (ETeam)msg.ReadByte();
            int playerid = msg.ReadInt32();
            string playerName = msg.ReadString();
            int playerlevel = msg.ReadInt32();
            string touxiang = msg.ReadString();
            int gold = msg.ReadInt32();
            int killcount = msg.ReadInt32();
            int deathcount = msg.ReadInt32();
            E_WeaponType zhu = (E_WeaponType)msg.ReadInt32();
            E_WeaponType fu = (E_WeaponType)msg.ReadInt32();
            E_WeaponType reward = (E_WeaponType)msg.ReadInt32();
            bool isMvp = msg.ReadBoolean();
            bool isSvp = msg.ReadBoolean();
            int ladderScore = msg.ReadInt32();
            int change = msg.ReadInt32();

            settle_4v4 info = new settle_4v4();
            info.playerid = playerid.ToString();
            info.playerName = playerName;
            info.playerlevel = playerlevel.ToString();
            info.touxiang = touxiang;
            info.killcount = killcount;
            info.deathcount = deathcount;
            info.gold = gold;
            info.zhu = zhu;
            info.fu = fu;
            info.reward = reward;
            info.isMvp = isMvp;
            info.isSvp = isSvp;
            info.ladderScore = ladderScore;
            info.change = change;

            // Red team records go to settle_2, and records of every other team go to settle_1.
            if (eTeam == ETeam.RedTeam)
            {
                settle_2.Add(info);
            }
            else
            {
                settle_1.Add(info);
            }
        }
        // The room id is read before p4v4ClientMgr.shutdown(true) runs, and the timer callback
        // captures it and sends it as a string.
        int roomid = Singleton<p4v4ClientMgr>.getMe().roomid;
        ui_4v4settle.ShowOrHide(true);
        ui_4v4settle.getMe().roomid = roomid;
        Singleton<p4v4ClientMgr>.getMe().shutdown(true);
        ui_4v4settle.getMe().Update4v4Settle(settle_1, settle_2, otherscore,mescore);

        // The timer is created with 20 and 1. When it fires, the exit and dissolve requests are
        // sent before the message box appears.
        Singleton<TimerMgr>.getMe().CreateTimer(() =>
        {
            MasterServer.msg4v4PlayExit.getMe().send(roomid.ToString());
            MasterServer._4v4DissolveRoom.getMe().send(roomid.ToString());
            ui_messageBox2.getMe().setString("由于您太久没有选择，将返回大厅！");
            ui_messageBox2.getMe().setCallBackFunc_ok(() =>
            {
                Singleton<ScenesMgr>.getMe().chanageScene("返回大厅", "Home", E_SceneType.e_home_scene, null);
            });
            
        }, 20, 1);//20后退出房间
    }
}
