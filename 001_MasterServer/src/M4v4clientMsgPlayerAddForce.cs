/*
 * Client-side handler for player hit forces, kept as a lazily created singleton that
 * p4v4ClientMsgMgr registers under PlayerAddForce. SendAddedForce writes the type, player id,
 * index and the force's x and y, then queues the message for the manager's batched send. handle
 * reads the same fields in the same order, looks the player up in p4v4ClientRoomMgr, and passes
 * the force to addForce. addForce picks a body region by index, or pushes every rigidbody itself.
 */
using UnityEngine;
using Lidgren.Network;
using MSCommon;

internal class M4v4clientMsgPlayerAddForce : base4v4ClientMsg
{
    static M4v4clientMsgPlayerAddForce g_msglogin = null;
    public M4v4clientMsgPlayerAddForce()
    {
        m_e_type = Mode4v4ServerMessageType.PlayerAddForce;
    }
    public static M4v4clientMsgPlayerAddForce getMe()
    {
        if(g_msglogin == null)
        {
            g_msglogin = new M4v4clientMsgPlayerAddForce();
        }
        return g_msglogin;
    }
    public override void shutdown()
    {
        g_msglogin = null;
    }

    /// <summary>
    /// Only x and y are written, so z is lost in transit and the receiver sets it to 0.
    /// </summary>
    public void SendAddedForce(Player_4v4 play, int index, Vector3 force)
    {
        BeijiMode curstate = BeijiMode.e_2;
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((short)m_e_type);
        msg.Write(play.m_playid);

        msg.Write(index);

        msg.Write(force.x);
        msg.Write(force.y);

        p4v4ClientMsgMgr.getMe().Writtenpackage(msg);
    }

    /// <summary>
    /// Reads must mirror SendAddedForce's write order: id, index, x, y.
    /// </summary>
    public override void handle(NetIncomingMessage msg)
    {
        BeijiMode curstate = BeijiMode.e_2;
        int id = msg.ReadInt32();
        int index = msg.ReadInt32();
        Vector3 forceDir;
        forceDir.x = msg.ReadFloat();
        forceDir.y = msg.ReadFloat();
        // All three fields must be assigned before the struct is used, so z is set explicitly.
        forceDir.z = 0;

        Player_4v4 player = p4v4ClientRoomMgr.getMe().getPlayer(id);
        if (player == null)
        {
            return;
        }
        addForce(curstate, player, index, forceDir);
    }

    private void addForce(BeijiMode atttype, Player_4v4 _player, int index, Vector3 forceDir)
    {
        if (_player == null)
        {
            return;
        }

        if (_player.m_BeijiForce == null)
        {
            return;
        }
        // Unlisted indices, such as 0, 5 or negative values, fall through to the per-rigidbody
        // branch.
        if (index == 6 || index == 11 || index == 12)
        {
            _player.m_BeijiForce.BeijiHead(atttype, forceDir);
        }
        else if (index == 13 || index == 1 || index == 2 || index == 3 || index == 4)
        {
            _player.m_BeijiForce.BeijiMidBody(atttype, forceDir);
        }
        else if (index == 7 || index == 8 || index == 9 || index == 10)
        {
            _player.m_BeijiForce.BeijiDownBody(atttype, forceDir);

        }

        else
        {
            // The body at the matching position gets triple force and every other body gets the
            // plain force. For example, index 5 pushes body 5 with forceDir*3 and the rest with
            // forceDir*1. If index is beyond the array, every body gets 1x.
            for (int i = 0; i < _player.m_PlayerRigidBodyMgr.m_AllRigidBodies.Length; i++)
            {
                if (i == index)
                {
                    Rigidbody rigidbody = _player.m_PlayerRigidBodyMgr.m_AllRigidBodies[i];
                    _player.m_PlayerRigidBodyMgr.m_AllRigidBodies[i].AddForce(forceDir * 3, ForceMode.Force);


                }
                else
                {
                    _player.m_PlayerRigidBodyMgr.m_AllRigidBodies[i].AddForce(forceDir * 1, ForceMode.Force);
                }
            }
        }
    }
}
