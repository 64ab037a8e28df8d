/*
 * Replicates a player dropping the weapon in their hand. The sender writes only the local player's
 * id. handle reads that id, finds the player in the room and calls DropWeapon, and does nothing
 * when the player is missing or has no behavior control.
 */
using MSCommon;

/// <summary>
/// 角色被反弹或被杀死 丢弃当前手持的武器
/// </summary>
class pClientMsgWeaponDropFromPlayerHand : basePClientMsg
{
    static pClientMsgWeaponDropFromPlayerHand Instance;
    public pClientMsgWeaponDropFromPlayerHand()
    {
        m_e_type = DaluandouServerMessageType.client_logic_WeaponDropFromPlayerHand;
    }

    public static pClientMsgWeaponDropFromPlayerHand getMe()
    {
        if (Instance == null)
        {
            Instance = new pClientMsgWeaponDropFromPlayerHand();
        }

        return Instance;
    }

    /// <summary>
    /// 角色被反弹或被杀死 丢弃当前手持的武器 请求服务器转发
    /// </summary>
    public void SendWeaponDropMsgToPServer()
    {
        Lidgren.Network.NetOutgoingMessage msg = createOutMessage();
        msg.Write((short)m_e_type);
        // Only the local player's id is written, so each client can report a drop only for itself.
        msg.Write(PlayerMgr.getMySelfPlayId());
        clientMsgMgr.getMe().Writtenpackage(msg);
    }

    /// <summary>
    /// 处理服务器转发的玩家丢弃手持武器操作.
    /// </summary>
    /// <param name="msg"></param>
    public override void handle(Lidgren.Network.NetIncomingMessage msg)
    {
        int PlayerId = msg.ReadInt32();
        player Player = pClientRoomMgr.getMe().getPlayer(PlayerId);
        if (!Player)
        {
            return;
        }
        if (Player.m_BehaviorControl != null)
            Player.m_BehaviorControl.DropWeapon();
    }
}
