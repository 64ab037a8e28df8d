/*
 * Replicates hit knockback on a player's ragdoll. SendAddedForce writes the attacker id, target
 * id, body-part index, force vector and attack type, then applies the same force locally right
 * away. handle reads the fields in the same order and applies them to the target player. addForce
 * sends the index to a head, mid-body or lower-body reaction, or spreads the force over the
 * rigidbodies itself.
 */
using UnityEngine;
using Lidgren.Network;
using MSCommon;

class pclientMsgPlayerAddForce : basePClientMsg
{
    private static pclientMsgPlayerAddForce g_msglogin;
    public pclientMsgPlayerAddForce()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_PlayerAddForce;
    }
    public static pclientMsgPlayerAddForce getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new pclientMsgPlayerAddForce();
        }
        return g_msglogin;
    }

    public void SendAddedForce(BeijiMode atttype, player play,int index, Vector3 force)
    {
        //现在只有追尾这一种攻击类型
        atttype = BeijiMode.e_2;

        NetOutgoingMessage msg = createOutMessage();
        msg.Write((short)m_e_type);
        msg.Write(PlayerMgr.getMySelfPlayId());//向服务器发送playerid
        msg.Write(play.m_playid);//被追尾攻击的playid
        msg.Write(index);//被追尾攻击的部位
        msg.Write(force.x);
        msg.Write(force.y);
        msg.Write(force.z);
        msg.Write((int)atttype);
        clientMsgMgr.getMe().Writtenpackage(msg);

        addForce(atttype,play,index, force);
    }
    public override void handle(NetIncomingMessage msg)
    {
        int atkid = msg.ReadInt32();//攻击者playid

        int playid = msg.ReadInt32();

        int rigididx = msg.ReadInt32();

        Vector3 force;
        force.x = msg.ReadFloat();
        force.y = msg.ReadFloat();
        force.z = msg.ReadFloat();

        BeijiMode _atttype = (BeijiMode)msg.ReadInt32();

        player _player = pClientRoomMgr.Instance.getPlayer(playid);
        if (_player == null)
        {
            return;
        }

        addForce(_atttype,_player,rigididx,force);

    }

    void addForce(BeijiMode atttype,player _player,int index, Vector3 forceDir)
    {
        if (_player == null)
        {
            return;
        }

        if (_player.m_BeijiForce == null)
        {
            return;
        }

        // Indices 6, 11 and 12 go to the head reaction, 13 and 1 to 4 go to mid-body, and 7 to 10
        // go to the lower body. For example, index 8 calls BeijiDownBody.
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
            // Any other index, such as 0 or 5, is handled here. The hit body gets three times the
            // force and every other body in the loop gets it once. For example, index 5 with force
            // (0,0,10) pushes body 5 with (0,0,30) and the others with (0,0,10).
            for (int i = 0; i < _player.m_PlayerRigidBodyMgr.m_AllRigidBodies.Length - 1; i++)
            {
                if (i == index)
                {
                    Rigidbody temp = _player.m_PlayerRigidBodyMgr.m_AllRigidBodies[i];
                    _player.m_PlayerRigidBodyMgr.m_AllRigidBodies[i].AddForce(forceDir * 3f, ForceMode.Force);
                }
                else
                {
                    _player.m_PlayerRigidBodyMgr.m_AllRigidBodies[i].AddForce(forceDir * 1f, ForceMode.Force);
                }
            }
        }
    }

}
