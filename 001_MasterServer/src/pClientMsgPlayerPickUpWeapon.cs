/*
 * Requests and applies a weapon pickup. The sender writes the weapon id and player id only after
 * it finds the player, the weapon and its BehaviorControl locally. handle repeats those checks and
 * also ignores the pickup if the player already holds a weapon.
 */
using UnityEngine;
using Lidgren.Network;
using MSCommon;

class pClientMsgPlayerPickUpWeapon : basePClientMsg
{
	static pClientMsgPlayerPickUpWeapon g_msglogin = null;

	public pClientMsgPlayerPickUpWeapon()
	{
		m_e_type = DaluandouServerMessageType.client_logic_WeaponWasPickedUp;
	}

	public static pClientMsgPlayerPickUpWeapon getMe()
	{
		if (g_msglogin == null)
		{
			g_msglogin = new pClientMsgPlayerPickUpWeapon();
		}
		
		return g_msglogin;
	}

    public void SendPickUpWeaponToPServer(long WeaponUUID, int playerid)
    {
        player mPlayer = Singleton<pClientRoomMgr>.getMe().getPlayer(playerid);
        WeaponBase mWeapon = WeaponMgr.getMe().FindWeaponById(WeaponUUID);

        if (!mPlayer || !mWeapon)
            return;


        BehaviorControl mBehaviorControl = mPlayer.m_BehaviorControl;
        if (mBehaviorControl == null) return;

        NetOutgoingMessage nom = createOutMessage();
        nom.Write((short)m_e_type);
        nom.Write(WeaponUUID);
        nom.Write(playerid);
        clientMsgMgr.getMe().Writtenpackage(nom);

    }

    public override void handle(NetIncomingMessage msg)
    {
        // Read in the order written: the 64-bit weapon id, then the 32-bit player id.
        long WeaponUUID = msg.ReadInt64();
        int playerid = msg.ReadInt32();
        WeaponBase mWeapon = WeaponMgr.getMe().FindWeaponById(WeaponUUID);

        player mPlayer = Singleton<pClientRoomMgr>.getMe().getPlayer(playerid);
        if (!mPlayer || !mWeapon)
            return;


        BehaviorControl mBehaviorControl = mPlayer.m_BehaviorControl;
        if (mBehaviorControl == null) return;

        if (mBehaviorControl.m_weapon != null) return;

        // The weapon is bound to the hand first, then registered with the behaviour control as the
        // held weapon.
        mWeapon.InPlayerHand(mBehaviorControl);
        mBehaviorControl.PickUpWeapon(mWeapon);
    }

}
