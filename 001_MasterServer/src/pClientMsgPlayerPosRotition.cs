/*
 * Synchronizes a player's body pose. The sender builds a package from the local player's
 * rigidbodies: a centroid nudged ahead by hip velocity, the hip rotation, the aim base rotation
 * and the two-hand target rotation. It writes all 14 values through FloatToInt16. handle decodes
 * them with Int16ToFloat and, for a known player, stores them as lerp targets on its
 * NetWorkPlayer. It shifts the root by the gap between the sent centroid and the local one.
 */
using UnityEngine;

using Lidgren.Network;
using System.Xml.Serialization;

using MSCommon;

class pClientMsgPlayerPosRotition : basePClientMsg
{
    static pClientMsgPlayerPosRotition g_msglogin = null;

    /// <summary>
    /// Shared buffer: CreateNetworkPositionPackage fills this field's members and returns it, so
    /// each send overwrites what the previous one stored.
    /// </summary>
    public NetworkPositionPackage mNetworkPositionPackage;
    public pClientMsgPlayerPosRotition()
    {
        m_e_type = DaluandouServerMessageType.client_logic_server_PlayerPosRotition;
    }

    public static pClientMsgPlayerPosRotition getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new pClientMsgPlayerPosRotition();
        }
        
        return g_msglogin;
    }

    public void SendPlayerPositionAndRotation(int playerid)
    {
        //由于是异步，所以有时会发生野指针
        if (Singleton<pClientRoomMgr>.getMe().getMySelf() == null)
        {
            return;
        }

        // Needs the local player, checked above, because the package is read from its rigidbodies.
        mNetworkPositionPackage = CreateNetworkPositionPackage();
        NetOutgoingMessage nom = createOutMessage();
        if (null == nom)
        {
            return;
        }

        nom.Write((short)m_e_type);
        // The id comes from the caller, while the pose always comes from the local player.
        nom.Write(playerid);

        // Only x and y of the position are sent; the receiver sets z to 0.
        nom.Write(FloatToInt16(mNetworkPositionPackage.Position.x));
        nom.Write(FloatToInt16(mNetworkPositionPackage.Position.y));

        nom.Write(FloatToInt16(mNetworkPositionPackage.Rotation.x));
        nom.Write(FloatToInt16(mNetworkPositionPackage.Rotation.y));
        nom.Write(FloatToInt16(mNetworkPositionPackage.Rotation.z));
        nom.Write(FloatToInt16(mNetworkPositionPackage.Rotation.w));

        nom.Write(FloatToInt16(mNetworkPositionPackage.AimBasseRotation.x));
        nom.Write(FloatToInt16(mNetworkPositionPackage.AimBasseRotation.y));
        nom.Write(FloatToInt16(mNetworkPositionPackage.AimBasseRotation.z));
        nom.Write(FloatToInt16(mNetworkPositionPackage.AimBasseRotation.w));

        nom.Write(FloatToInt16(mNetworkPositionPackage.TargetRotation.x));
        nom.Write(FloatToInt16(mNetworkPositionPackage.TargetRotation.y));
        nom.Write(FloatToInt16(mNetworkPositionPackage.TargetRotation.z));
        nom.Write(FloatToInt16(mNetworkPositionPackage.TargetRotation.w));
        
        clientMsgMgr.getMe().Writtenpackage(nom);
    }
    
    public override void handle(NetIncomingMessage msg)
    {
        Vector3 Position;
        Quaternion Rotation;
        Quaternion AimBaseRotation;
        Quaternion TargetRotation;

        // All 14 values are decoded before the player lookup, in the exact order they were
        // written.
        int playerid = msg.ReadInt32();

        Position.x = Int16ToFloat(msg.ReadInt16());
        Position.y = Int16ToFloat(msg.ReadInt16());
        Position.z = 0;

        Rotation.x = Int16ToFloat(msg.ReadInt16());
        Rotation.y = Int16ToFloat(msg.ReadInt16());
        Rotation.z = Int16ToFloat(msg.ReadInt16());
        Rotation.w = Int16ToFloat(msg.ReadInt16());

        AimBaseRotation.x = Int16ToFloat(msg.ReadInt16());
        AimBaseRotation.y = Int16ToFloat(msg.ReadInt16());
        AimBaseRotation.z = Int16ToFloat(msg.ReadInt16());
        AimBaseRotation.w = Int16ToFloat(msg.ReadInt16());

        TargetRotation.x = Int16ToFloat(msg.ReadInt16());
        TargetRotation.y = Int16ToFloat(msg.ReadInt16());
        TargetRotation.z = Int16ToFloat(msg.ReadInt16());
        TargetRotation.w = Int16ToFloat(msg.ReadInt16());



        Vector3 CurrentPos = Vector3.zero;
        


        // Unknown ids, and entries that hold no live player, are skipped after the reads.
        if (!Singleton<pClientRoomMgr>.Instance.m_roomplayerMap.ContainsKey(playerid)) return;

        if (!Singleton<pClientRoomMgr>.Instance.m_roomplayerMap.getDataByKey(playerid)) return;

        player mPlayer = Singleton<pClientRoomMgr>.Instance.m_roomplayerMap.getDataByKey(playerid);

        NetWorkPlayer mtempNetWorkPlayer = mPlayer.m_NetWorkPlayer;

        Rigidbody[] allrigidbody = mPlayer.m_PlayerRigidBodyMgr.m_AllRigidBodies;

        //计算现在角色的位置
        for (int i = 0; i < allrigidbody.Length; i++)
        {
            CurrentPos += allrigidbody[i].transform.position;
        }
        // Checked before the division below, so a player without rigidbodies is left unsynced.
        if (allrigidbody.Length == 0)
            return;
        
        CurrentPos = CurrentPos / allrigidbody.Length;


        mtempNetWorkPlayer.m_lastPackagePosition = Position;

        // The package carries the body centroid, not the root transform, so the root is moved by
        // the difference; e.g. a root at (0,0), a local centroid at (1,0) and a packet at (3,0)
        // give a warp of (2,0) and an end position of (2,0).
        Vector3 Warp = Position - CurrentPos;

        Vector3 RootPosition = mPlayer.transform.position;

        mtempNetWorkPlayer.m_endPos = RootPosition + Warp;
        mtempNetWorkPlayer.m_endRote = Rotation;
        mtempNetWorkPlayer.m_endAimBaseRote = AimBaseRotation;
        mtempNetWorkPlayer.m_endTargetRote = TargetRotation;

        // The lerp start time is reset on every package, so each new package starts a fresh
        // interpolation from the current time.
        mtempNetWorkPlayer.m_timeStartedLerping = Time.time;
        mtempNetWorkPlayer.m_CanSync = true;
    }

    NetworkPositionPackage CreateNetworkPositionPackage()
    {
        player mPlayer = Singleton<pClientRoomMgr>.getMe().getMySelf();
        PlayerRigidBodyMgr pbody = mPlayer.m_PlayerRigidBodyMgr;
        Vector3 CurrentPos = Vector3.zero;
        for (int i = 0; i < pbody.m_AllRigidBodies.Length; i++)
        {
            CurrentPos += pbody.m_AllRigidBodies[i].transform.position;
        }
        //位置
        CurrentPos = CurrentPos / pbody.m_AllRigidBodies.Length;
        // Leads the centroid by 0.05 times the hip velocity; a velocity of (10,0) adds (0.5,0).
        Vector3 UnitVelocity = CurrentPos + (pbody.m_HipRigidBody.velocity) * 0.05f;
        mNetworkPositionPackage.Position = UnitVelocity;
        //角色下身的旋转
        Quaternion CurrentRotition = pbody.m_HipRigidBody.transform.rotation;
        mNetworkPositionPackage.Rotation = CurrentRotition;
        //角色瞄准基础的旋转
        Quaternion currentaimbaserotition = mPlayer.m_AimBase.rotation;
        mNetworkPositionPackage.AimBasseRotation = currentaimbaserotition;
        //角色射箭时双手目标点的旋转
        Quaternion currenttargetrotition = mPlayer.m_BalanceRotation.mTarget.rotation;
        mNetworkPositionPackage.TargetRotation = currenttargetrotition;
        return mNetworkPositionPackage;
    }
}
