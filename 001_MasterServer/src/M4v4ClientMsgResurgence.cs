/*
 * Respawns a player with two weapons. handle reads the player id and two weapon types, named keji
 * and zhu, and asks p4v4ClientRoomMgr.ResurgencePlayer for the new player object. It then equips
 * that player with the keji weapon first and the zhu weapon second. getMe and shutdown manage one
 * shared instance.
 */
using UnityEngine;
using Lidgren.Network;
using MSCommon;

class M4v4ClientMsgResurgence : base4v4ClientMsg
{
    static M4v4ClientMsgResurgence g_msglogin;



    public M4v4ClientMsgResurgence()
    {
        m_e_type = Mode4v4ServerMessageType.PlayerResurgence;
    }

    public static new M4v4ClientMsgResurgence getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new M4v4ClientMsgResurgence();
        }
        return g_msglogin;
    }

    public override void shutdown()
    {
        g_msglogin = null;
    }




    public override void handle(NetIncomingMessage msg)
    {
        int ptoid = msg.ReadInt32();
        E_WeaponType keji = (E_WeaponType)msg.ReadInt32();
        E_WeaponType zhu = (E_WeaponType)msg.ReadInt32();

        Player_4v4 NewPlayer = p4v4ClientRoomMgr.getMe().ResurgencePlayer(ptoid);
        PickUpWeapon(keji, NewPlayer);
        PickUpWeapon(zhu, NewPlayer);
    }

    /// <summary>
    /// Gives the player a clone of the prototype for the given weapon type. An unknown type, a
    /// missing player or a missing ItemBackpack_4v4 leaves that weapon out, without stopping the
    /// other one.
    /// </summary>
    private void PickUpWeapon(E_WeaponType e_WeaponType, Player_4v4 player_4V4)
    {
        WeaponBase_4v4 obj = Singleton<WeaponMgr_4v4>.getMe().FindWeaponByType(e_WeaponType);
        if (obj == null)
        {
            return;
        }

        if (!player_4V4)
        {
            return;
        }
        // Found here with GetComponent, whereas the pickup message uses the player's
        // m_itemBackpack field.
        ItemBackpack_4v4 BackpackScr = player_4V4.GetComponent<ItemBackpack_4v4>();
        if (BackpackScr == null)
        {
            return;
        }
        WeaponBase_4v4 InstanObj = GameObject.Instantiate<WeaponBase_4v4>(obj);
        BackpackScr.PickUpWeapon(InstanObj);
    }


}
