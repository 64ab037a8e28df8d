/*
 * Reports a player's death to the server and applies it on receipt: handle marks the player dead
 * and then checks for a winner. ComputeVictory runs only where CommonConstants.isServer is set. It
 * counts the players who are not dead and, when one or none remain, updates the crown and ends the
 * game.
 */
using UnityEngine;

using Lidgren.Network;
using MSCommon;

class pClientMsgPlayerDeath : basePClientMsg
{
    static pClientMsgPlayerDeath Instance = null;

    public pClientMsgPlayerDeath()
    {
        m_e_type = DaluandouServerMessageType.client_logic_PlayerDeath;
    }

    public static pClientMsgPlayerDeath getMe()
    {
        if (Instance == null)
        {
            Instance = new pClientMsgPlayerDeath();
        }
        return Instance;
    }

    public void SendDeathMSgToPserver(int playerid)
    {
        NetOutgoingMessage nom = createOutMessage();
        nom.Write((short)m_e_type);
        nom.Write(playerid);
        clientMsgMgr.getMe().Writtenpackage(nom);
    }

    public override void handle(NetIncomingMessage msg)
    {
        int playerid = msg.ReadInt32();
        player mPlayer = Singleton<pClientRoomMgr>.getMe().getPlayer(playerid);
        if (mPlayer != null)
        {
            mPlayer.m_healthHandle.ChangeDeath();
        }
        // Runs even when the id matched no player, so the victory check still happens.
        ComputeVictory();
    }

    //单机模式或者多机模式的服务器端检测胜利
    public void ComputeVictory()
    {
        if (!  CommonConstants.isServer )
        return;

        int Count = 0;

        for (int i = 0; i < Singleton<pClientRoomMgr>.Instance.m_roomplayerMap.Count; i++)
        {
            if (Singleton<pClientRoomMgr>.Instance.m_roomplayerMap.getDataByIndex(i).isDead())
                continue;
            Count++;
        }

        // E.g. four players with three dead gives 1, which ends the game; a count of 0 also ends
        // it.
        if (Count <= 1)
        {
            pClientMsgHuangguan.getMe().updateHuangguan();
            pClientMsgGameOver.getMe().gameOver();
        }
    }
}
