/*
 * Sends and applies position and rotation updates for a player's flying sword. The sender tags the
 * payload with the local play id and packs each float through FloatToInt16. The receiver unpacks
 * the values in the same order, follows the player down to the sword ghost's sync component, and
 * queues the pose there as a NetworkPositionPackage.
 */
using UnityEngine;
using Lidgren.Network;

class pClientMsgFlySwordSync : basePClientMsg
{
    static pClientMsgFlySwordSync g_msglogin = null;
    public pClientMsgFlySwordSync()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_FlySwordSync;
    }
    
    public static pClientMsgFlySwordSync getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new pClientMsgFlySwordSync();
        }

        return g_msglogin;
    }

    public void SendObjectUpdateToGrounp(Vector3 position, Quaternion rot)
    {
        NetOutgoingMessage msg = createOutMessage();

        msg.Write((short)m_e_type);
        msg.Write(Account.getMe().getPlayId());
        // Three position components come first, then rotation as w, x, y, z; handle() reads them
        // back in exactly this order, so both sides must change together.
        msg.Write(FloatToInt16(position.x));
        msg.Write(FloatToInt16(position.y));
        msg.Write(FloatToInt16(position.z));
        msg.Write(FloatToInt16(rot.w));
        msg.Write(FloatToInt16(rot.x));
        msg.Write(FloatToInt16(rot.y));
        msg.Write(FloatToInt16(rot.z));

        clientMsgMgr.getMe().Writtenpackage(msg);

    }


    public override void handle(NetIncomingMessage msg)
    {
        Vector3 position = Vector3.zero;
        Quaternion rot = Quaternion.identity;

        int playid = msg.ReadInt32();
        
        position.x = Int16ToFloat(msg.ReadInt16());
        position.y = Int16ToFloat(msg.ReadInt16());
        position.z = Int16ToFloat(msg.ReadInt16());

        rot.w = Int16ToFloat(msg.ReadInt16());
        rot.x = Int16ToFloat(msg.ReadInt16());
        rot.y = Int16ToFloat(msg.ReadInt16());
        rot.z = Int16ToFloat(msg.ReadInt16());

        // Any missing link drops the update silently: an unknown player, no behavior control, no
        // weapon, a weapon that is not a FlySword, no ghost, or no sync component.
        player pl = Singleton<pClientRoomMgr>.getMe().getPlayer(playid);
        if (!pl)
            return;
        if (!pl.m_BehaviorControl)
            return;
        if (!pl.m_BehaviorControl.m_weapon)
            return;

        if (!(pl.m_BehaviorControl.m_weapon is FlySword))
            return;
        FlySword sword = (FlySword)pl.m_BehaviorControl.m_weapon;
        if (sword.m_FlySwordGhost == null)
            return;
        if (sword.m_FlySwordGhost.m_flySwordSync == null)
            return;

        FlySwordSync fs = sword.m_FlySwordGhost.m_flySwordSync;
        NetworkSyncObject.NetworkPositionPackage nm = new NetworkSyncObject.NetworkPositionPackage()
        {
            Position = position,
            rot = rot,
        };
        // The pose is queued on the sync component and not applied to the transform here.
        fs.AddOBjPosition(nm);
    }


}
