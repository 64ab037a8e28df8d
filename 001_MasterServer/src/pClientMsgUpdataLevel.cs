/*
 * Applies a level, gold and experience update for the local player and shows the amounts gained.
 * handle reads six ints in a fixed order: player id, level, current exp, current gold, then gold
 * gained and exp gained. Updates for other players are ignored. For the local player it compares
 * the incoming level with the stored one to raise the level-up UI, overwrites the Account's level,
 * gold and exp, and passes the gains as a one-element list to the fight room display.
 */
using System.Collections.Generic;
using Lidgren.Network;
using MSCommon;

class pClientMsgUpdataLevel : basePClientMsg
{
    private static pClientMsgUpdataLevel g_msglogin;

    public pClientMsgUpdataLevel()
    {
        m_e_type = DaluandouServerMessageType.client_logic_updataLevel;
    }

    public static pClientMsgUpdataLevel getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new pClientMsgUpdataLevel();
        }

        return g_msglogin;
    }

    public bool login()
    {
        return true;
    }

    public override void handle(NetIncomingMessage msg)
    {
        int playerId = msg.ReadInt32();
        int level = msg.ReadInt32();
        int curexp = msg.ReadInt32();
        int curgold = msg.ReadInt32();
        int gold = msg.ReadInt32();
        int exp = msg.ReadInt32();

        logMgr.log("获得gold" + gold);
        logMgr.log("获得exp" + exp);

        if (playerId != Account.getMe().getPlayId())
        {
            return;
        }

        // Any level difference, up or down, triggers the level-up UI, so this comparison must run
        // before m_playerlevel is overwritten below.
        if (Account.getMe().m_playerlevel != level)
        {
            logMgr.log("玩家升级了"+ playerId);
            UIManager.getMe().Getdengjitisheng();
        }
        Account.getMe().m_playerlevel = level;
        Account.getMe().m_gold = curgold;
        Account.getMe().m_curexp = curexp;

        PlayerSettleInfo playerSettleInfo = new PlayerSettleInfo();

        playerSettleInfo.playid = playerId;
        playerSettleInfo.gold = gold;
        playerSettleInfo.exp = exp;
        show(playerSettleInfo);

    }

    void show(PlayerSettleInfo playerSettleInfo)
    {
        List<PlayerSettleInfo> playerSettleInfoList = new List<PlayerSettleInfo>();
        playerSettleInfoList.Add(playerSettleInfo);
        if (ui_fightRoom.getMe() != null)
            ui_fightRoom.getMe().ShowExp_Gold(playerSettleInfoList);
    }

}
