/*
 * Message object tagged with the PickUpWeaponRealTime type. getMe creates one shared instance on
 * its first call and returns that same instance on every later call.
 */
using UnityEngine;
using Lidgren.Network;
using MSCommon;

class M4v4ClientMsgPickUpWeaponRealTime : base4v4ClientMsg
{
    static M4v4ClientMsgPickUpWeaponRealTime g_msglogin;

    public M4v4ClientMsgPickUpWeaponRealTime()
    {
        m_e_type = Mode4v4ServerMessageType.PickUpWeaponRealTime;
    }


    public static new M4v4ClientMsgPickUpWeaponRealTime getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new M4v4ClientMsgPickUpWeaponRealTime();
        }
        return g_msglogin;
    }


    public void SendPickUpWeaponToPServer(int WeaponUUID, int playerid)
    {

    }
 

    public override void handle(NetIncomingMessage msg)
    {

    }

}
