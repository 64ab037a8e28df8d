/*
 * Relays a weapon-thrown message. handle reads none of its fields and passes the incoming message
 * unchanged to sendMsgToAllOkPlayer with true.
 */
using Lidgren.Network;
using MSCommon;
using UnityEngine;

/// <summary>
/// 玩家丢武器
/// </summary>
namespace PSERVER
{
    class pServerMsgThrowWeapon : basePServerMsg
    {
        private static pServerMsgThrowWeapon g_msglogin = null;
        public pServerMsgThrowWeapon()
        {
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_WeaponThrown;
        }
        public static pServerMsgThrowWeapon getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new pServerMsgThrowWeapon();
            }
            return g_msglogin;
        }
        public override void handle(NetIncomingMessage msg)
        {
            sendMsgToAllOkPlayer(msg, true);           
        }


    }
}
