/*
 * Syncs a player's position and rotation in compact form. SendPlayerPositionAndRotation writes the
 * id, then position x and y and the four rotation parts, each packed into an Int16 by
 * FloatToInt16; handle reverses this with Int16ToFloat. handle does not move the player itself.
 * Instead it sets an end position, an end rotation and the m_CanSync flag on the player's
 * NetWorkPlayer_4v4.
 */
using UnityEngine;
using System;
using Lidgren.Network;
using MSCommon;

class M4v4ClientMsgPlayerPosRotition : base4v4ClientMsg
{
    static M4v4ClientMsgPlayerPosRotition g_msglogin;


    public M4v4ClientMsgPlayerPosRotition()
    {
        m_e_type = Mode4v4ServerMessageType.client_logic_PlayerPosRotition;
    }

    public static new M4v4ClientMsgPlayerPosRotition getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new M4v4ClientMsgPlayerPosRotition();
        }
        return g_msglogin;
    }

    public override void shutdown()
    {
        g_msglogin = null;
    }

    /// <summary>
    /// Send self Player Position and Rotation to Everyone 
    /// </summary>
    public void SendPlayerPositionAndRotation(int playerid, NetworkPositionPackage mNetworkPositionPackage)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((Int16)m_e_type);
        msg.Write(playerid);
        // Position z is not sent; the receiver always sets it to 0.
        msg.Write(FloatToInt16(mNetworkPositionPackage.Position.x));
        msg.Write(FloatToInt16(mNetworkPositionPackage.Position.y));
        msg.Write(FloatToInt16(mNetworkPositionPackage.Rotation.x));
        msg.Write(FloatToInt16(mNetworkPositionPackage.Rotation.y));
        msg.Write(FloatToInt16(mNetworkPositionPackage.Rotation.z));
        msg.Write(FloatToInt16(mNetworkPositionPackage.Rotation.w));
        p4v4ClientMsgMgr.getMe().Writtenpackage(msg);
    }



    public override void handle(NetIncomingMessage msg)
    {
        Vector3 position;
        Quaternion rotation;
        int ptoid = msg.ReadInt32();
        position.x = Int16ToFloat(msg.ReadInt16());
        position.y = Int16ToFloat(msg.ReadInt16());
        position.z = 0;

        rotation.x = Int16ToFloat(msg.ReadInt16());
        rotation.y = Int16ToFloat(msg.ReadInt16());
        rotation.z = Int16ToFloat(msg.ReadInt16());
        rotation.w = Int16ToFloat(msg.ReadInt16());


        // The received position is compared with the average of the player's rigidbody positions,
        // not with the root transform.
        Vector3 pos = Vector3.zero;

        if (!p4v4ClientRoomMgr.getMe().m_roomplayerMap.ContainsKey(ptoid))
        {
            return;
        }
        if (!p4v4ClientRoomMgr.getMe().m_roomplayerMap.getDataByKey(ptoid))
        {
            return;
        }
        Player_4v4 player = p4v4ClientRoomMgr.getMe().m_roomplayerMap.getDataByKey(ptoid);
        NetWorkPlayer_4v4 mNetWorkPlayer = player.m_NetWorkPlayer;
        Rigidbody[] AllRigidBodies = player.m_PlayerRigidBodyMgr.m_AllRigidBodies;
        for (int i = 0; i < AllRigidBodies.Length; i++)
        {
            pos += AllRigidBodies[i].transform.position;
        }
        // With no rigidbodies the average would divide by zero, so the update is dropped.
        if (AllRigidBodies.Length == 0)
        {
            return;
        }
        pos /= (float)AllRigidBodies.Length;
        // Worked case: bodies at x 1 and 3 average to 2, so a received x of 5 gives an offset of
        // 3, and a root at x 0 gets an end x of 3. The root is shifted by the same offset the
        // bodies need.
        Vector3 vec1 = position - pos;
        Vector3 playerpos = mNetWorkPlayer.transform.position;
        mNetWorkPlayer.m_endPos = playerpos + vec1;
        mNetWorkPlayer.m_endRote = rotation;
        // Set last, after both end values, so the flag is raised only on a complete update.
        mNetWorkPlayer.m_CanSync = true;
    }

}
