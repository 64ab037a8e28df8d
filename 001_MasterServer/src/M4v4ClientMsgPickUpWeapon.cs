/*
 * Carries a weapon pickup between this client and the server. SendPickUpWeaponToPServer writes the
 * message type, a bool, the player id, the weapon type and a model id, then queues them with
 * p4v4ClientMsgMgr. handle reads the same fields in that order after the type tag. It gives the
 * named player a fresh copy of the weapon prototype, then removes the world model with that id.
 * getMe lazily builds one shared instance, and shutdown clears it so the next getMe builds a new
 * one.
 */
using UnityEngine;
using System;
using Lidgren.Network;
using MSCommon;

class M4v4ClientMsgPickUpWeapon : base4v4ClientMsg
{
    /// <summary>
    /// Shared instance; null until the first getMe call and again after shutdown.
    /// </summary>
    static M4v4ClientMsgPickUpWeapon g_msglogin;

    public M4v4ClientMsgPickUpWeapon()
    {
        m_e_type = Mode4v4ServerMessageType.PickUpWeapon;
    }


    /// <summary>
    /// The new modifier hides the base class getMe, so calls made through this class name return
    /// this message type.
    /// </summary>
    public static new M4v4ClientMsgPickUpWeapon getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new M4v4ClientMsgPickUpWeapon();
        }
        return g_msglogin;
    }

    public override void shutdown()
    {
        g_msglogin = null;
    }


    public void SendPickUpWeaponToPServer(bool IsSendSelf,int playerid, E_WeaponType e_WeaponType, int modelid)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((Int16)m_e_type);
        msg.Write(IsSendSelf);
        msg.Write(playerid);
        msg.Write((int)e_WeaponType);
        msg.Write(modelid);
        p4v4ClientMsgMgr.getMe().Writtenpackage(msg);
    }


    public override void handle(NetIncomingMessage msg)
    {

        bool IsSendSelf = msg.ReadBoolean();
        int ptoid = msg.ReadInt32();
        E_WeaponType weapontype = (E_WeaponType)msg.ReadInt32();
        int modelid = msg.ReadInt32();
        // The manager returns a prototype; the player receives the clone made below, never this
        // object itself.
        WeaponBase_4v4 obj = Singleton<WeaponMgr_4v4>.getMe().FindWeaponByType(weapontype);
        if (obj == null)
        {
            logMgr.log(" error WeaponBase createWeapon  " + weapontype);
            return;
        }

        Player_4v4 PlayerId = p4v4ClientRoomMgr.getMe().getPlayer(ptoid);
        if (!PlayerId)
        {
            return;
        }

        ItemBackpack_4v4 BackpackScr = PlayerId.m_itemBackpack;
        if (BackpackScr == null)
        {
            return;
        }
        WeaponBase_4v4 InstanObj = GameObject.Instantiate<WeaponBase_4v4>(obj);
        BackpackScr.PickUpWeapon(InstanObj);

        //Destroy Weapon 
        WeaponModel_4v4 WeaponMidle = Singleton<WeaponMgr_4v4>.getMe().FindWeaponModelById(modelid);
        // The pickup has already happened by this point, so a missing model only skips the
        // removal.
        if (!WeaponMidle) return;
        Singleton<WeaponMgr_4v4>.getMe().DeleteWeapon(WeaponMidle,true);

    }

}
