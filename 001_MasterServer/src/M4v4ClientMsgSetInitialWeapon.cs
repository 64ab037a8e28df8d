/*
 * Sends a player's starting weapon choice. Send writes the type, the player id, the weapon type as
 * an int and the isZhu flag, then queues them with p4v4ClientMsgMgr. getMe and shutdown manage one
 * shared instance.
 */
using UnityEngine;
using System;
using Lidgren.Network;
using MSCommon;

class M4v4ClientMsgSetInitialWeapon : base4v4ClientMsg
{
    static M4v4ClientMsgSetInitialWeapon g_msglogin;


    public M4v4ClientMsgSetInitialWeapon()
    {
        m_e_type = Mode4v4ServerMessageType.SetInitialWeapon;
    }

    public static new M4v4ClientMsgSetInitialWeapon getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new M4v4ClientMsgSetInitialWeapon();
        }
        return g_msglogin;
    }

    public override void shutdown()
    {
        g_msglogin = null;
    }

    public void Send(int playid,E_WeaponType e_Weapon,bool isZhu)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((Int16)m_e_type);
        msg.Write(playid);
        msg.Write((int)e_Weapon);
        // The flag goes last, after the Int32 weapon type, so a reader must take it in that order.
        msg.Write((bool)isZhu);
        p4v4ClientMsgMgr.getMe().Writtenpackage(msg);

    }
    


    public override void handle(NetIncomingMessage msg)
    {

    }

}
