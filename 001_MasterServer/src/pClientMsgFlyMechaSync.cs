/*
 * Streams the pose of the flying mount. SendObjectUpdateToGrounp writes the local player id, then
 * x, y and the full rotation, each turned into a 16-bit integer by FloatToInt16. handle converts
 * them back with Int16ToFloat and queues the pose on the feidie's m_feidieSync through
 * AddOBjPosition.
 */
using UnityEngine;
using Lidgren.Network;

class pClientMsgFlyMechaSync : basePClientMsg
{
    static pClientMsgFlyMechaSync g_msglogin;
    public pClientMsgFlyMechaSync()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_FlyMechaSync;
    }

    public static pClientMsgFlyMechaSync getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new pClientMsgFlyMechaSync();
        }
        return g_msglogin;
    }

    public void SendObjectUpdateToGrounp(Vector3 position, Quaternion quaternion)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((short)m_e_type);
        msg.Write(Account.getMe().getPlayId());

        // 伪压缩数据
        msg.Write(FloatToInt16(position.x));
        msg.Write(FloatToInt16(position.y));
        msg.Write(FloatToInt16(quaternion.x));
        msg.Write(FloatToInt16(quaternion.y));
        msg.Write(FloatToInt16(quaternion.z));
        msg.Write(FloatToInt16(quaternion.w));

        clientMsgMgr.getMe().Writtenpackage(msg);
    }
    public override void handle(Lidgren.Network.NetIncomingMessage msg)
    {
        Vector3 position = Vector3.zero;
        Quaternion quaternion;

        int playerid = msg.ReadInt32();

        // 伪压缩数据
        position.x = Int16ToFloat(msg.ReadInt16());
        position.y = Int16ToFloat(msg.ReadInt16());
        position.z = 0;
        quaternion.x = Int16ToFloat(msg.ReadInt16());
        quaternion.y = Int16ToFloat(msg.ReadInt16());
        quaternion.z = Int16ToFloat(msg.ReadInt16());
        quaternion.w = Int16ToFloat(msg.ReadInt16());

        player _player = Singleton<pClientRoomMgr>.getMe().getPlayer(playerid);

        if (!_player)
        {
            return;
        }

        // A player who is not riding a feidie drops the sample.
        if (!_player.m_PlayerMounts.m_feidie)
        {
            return;
        }

        _player.m_PlayerMounts.m_feidie.m_feidieSync.AddOBjPosition(position, quaternion);
    }
}
