/*
 * Syncs a player's two aim rotations. SendPlayerAim writes the type, a player id and two
 * quaternions as four floats each, in x, y, z, w order, and queues them with p4v4ClientMsgMgr.
 * handle reads them back in that order and stores them as the end rotations on that player's
 * NetWorkPlayer_4v4. getMe and shutdown manage one shared instance.
 */
using UnityEngine;
using System;
using Lidgren.Network;
using MSCommon;

class M4v4ClientMsgPlayerAim : base4v4ClientMsg
{
    static M4v4ClientMsgPlayerAim g_msglogin;


    public M4v4ClientMsgPlayerAim()
    {
        m_e_type = Mode4v4ServerMessageType.PlayerSyncAim;
    }

    public static new M4v4ClientMsgPlayerAim getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new M4v4ClientMsgPlayerAim();
        }
        return g_msglogin;
    }

    public override void shutdown()
    {
        g_msglogin = null;
    }

    /// <summary>
    /// Send self Player Rotation to Everyone 
    /// </summary>
    public void SendPlayerAim(int playerid, Quaternion AimBasseRotation, Quaternion TargetRotation)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((Int16)m_e_type);
        msg.Write(playerid);
        msg.Write(AimBasseRotation.x);
        msg.Write(AimBasseRotation.y);
        msg.Write(AimBasseRotation.z);
        msg.Write(AimBasseRotation.w);
        msg.Write(TargetRotation.x);
        msg.Write(TargetRotation.y);
        msg.Write(TargetRotation.z);
        msg.Write(TargetRotation.w);
        p4v4ClientMsgMgr.getMe().Writtenpackage(msg);
    }



    public override void handle(NetIncomingMessage msg)
    {
        Quaternion AimBasseRotation;
        Quaternion TargetRotation;
        // All eight floats are read before the player lookup, so they are consumed even when the
        // update is then dropped.
        int ptoid = msg.ReadInt32();
        AimBasseRotation.x = msg.ReadFloat();
        AimBasseRotation.y = msg.ReadFloat();
        AimBasseRotation.z = msg.ReadFloat();
        AimBasseRotation.w = msg.ReadFloat();


        TargetRotation.x = msg.ReadFloat();
        TargetRotation.y = msg.ReadFloat();
        TargetRotation.z = msg.ReadFloat();
        TargetRotation.w = msg.ReadFloat();

        if (!p4v4ClientRoomMgr.getMe().m_roomplayerMap.ContainsKey(ptoid))
        {
            return;
        }
        // The map can hold an entry whose Unity object has been destroyed; its implicit bool is
        // then false, so that update is dropped too.
        if (!p4v4ClientRoomMgr.getMe().m_roomplayerMap.getDataByKey(ptoid))
        {
            return;
        }
        Player_4v4 player = p4v4ClientRoomMgr.getMe().m_roomplayerMap.getDataByKey(ptoid);
        NetWorkPlayer_4v4 mNetWorkPlayer = player.m_NetWorkPlayer;

        // Only the end values are set here; this handler does not touch the live transforms.
        mNetWorkPlayer.m_endAimBaseRote = AimBasseRotation;
        mNetWorkPlayer.m_endTargetRote = TargetRotation;
    }

}
