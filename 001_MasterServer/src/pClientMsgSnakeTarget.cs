/*
 * Relays which player a networked snake should chase. SendSnakeTargetToPserver writes the message
 * type, then the snake's sync-object id, then the target player id. handle reads those two values
 * back, finds the NetworkSyncObject and its SnakeAI component, finds the room player, and forces
 * that player as the new target. The message is dropped if any of these lookups fails.
 */
using MSCommon;
using Lidgren.Network;

class pClientMsgSnakeTarget : basePClientMsg
{
    static pClientMsgSnakeTarget Instance;
    public pClientMsgSnakeTarget()
    {
        m_e_type = DaluandouServerMessageType.client_logic_SetSnakeTarget;
    }

    public static pClientMsgSnakeTarget getMe()
    {
        if (Instance == null)
        {
            Instance = new pClientMsgSnakeTarget();
        }

        return Instance;
    }

    public void SendSnakeTargetToPserver(long uuid, int playerid)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((short)m_e_type);
        msg.Write(uuid);
        msg.Write(playerid);
        clientMsgMgr.getMe().Writtenpackage(msg);
    }

    public override void handle(NetIncomingMessage msg)
    {
        // The read order must mirror SendSnakeTargetToPserver: the 64-bit object id comes first,
        // then the 32-bit player id.
        long NetWorkSyncObjectID = msg.ReadInt64();
        int playerid = msg.ReadInt32();
        NetworkSyncObject NetSyncObj = NetWorkplayerManager.getMe().GetNetSyncableObjectByID(NetWorkSyncObjectID);
        if(!NetSyncObj)
        {
            return;
        }
        SnakeAI SnakeComp = NetSyncObj.gameObject.GetComponent<SnakeAI>();
        if(!SnakeComp)
        {
            return;
        }
        player NetTargetPlayer = pClientRoomMgr.getMe().getPlayer(playerid);
        if(!NetTargetPlayer)
        {
            return;
        }
        SnakeComp.NetworkForceNewTarget( NetTargetPlayer);
     
    }
}
