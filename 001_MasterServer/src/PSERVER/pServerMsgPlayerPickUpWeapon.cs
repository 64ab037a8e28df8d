/*
 * Handles a client's weapon pick-up message. handle reads a 64-bit weapon id and a 32-bit player
 * id and looks them up in WeaponMgr and pClientRoomMgr; an unknown weapon ends the call with
 * nothing sent. If no player holds the weapon yet, it is marked as held, the player's current
 * weapon is dropped, and the message copied by WriteEx is sent to the players. If the weapon is
 * already held and has a behavior control, a new message naming the current holder is sent
 * instead. This keeps one holder per weapon.
 */
using Lidgren.Network;
using MSCommon;
using System;
using UnityEngine;

/// <summary>
/// 玩家拾起武器
/// 客户端需要重定时
/// </summary>

namespace PSERVER
{
    class pServerMsgPlayerPickUpWeapon : basePServerMsg
    {
        private static pServerMsgPlayerPickUpWeapon g_msglogin = null;
        public pServerMsgPlayerPickUpWeapon()
        {
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_WeaponWasPickedUp;
        }
        public static pServerMsgPlayerPickUpWeapon getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new pServerMsgPlayerPickUpWeapon();
            }
            return g_msglogin;
        }
        public override void handle(NetIncomingMessage msg)
        {
            NetOutgoingMessage sendMsg = createOutMessage();
            // WriteEx is given msg before the reads below move its read position.
            sendMsg.WriteEx(msg);

            Int64 weaponId = msg.ReadInt64();
            int playerid = msg.ReadInt32();
            WeaponBase weaponCur = WeaponMgr.getMe().FindWeaponById(weaponId);
            player _PlayerClient = Singleton<pClientRoomMgr>.getMe().getPlayer(playerid);
           
            if(weaponCur == null)
            {
                return;
            }
            if (weaponCur.m_IsPlayerHand == false)//玩家拿起武器
            {
                weaponCur.m_IsPlayerHand = true;          

                // The player drops whatever they were holding before the pick-up is relayed.
                TrowWeapon(_PlayerClient);
                sendMsgToAllOkPlayer(sendMsg,true);
            }
            else//玩家丢下武器
            {           
                // A weapon marked as held but with no behavior control has no holder id to report,
                // so nothing is sent.
                if (weaponCur.m_IsPlayerHand && weaponCur.m_behaviorControl == null)
                {
                    return;
                }
                if(weaponCur.m_IsPlayerHand && weaponCur.m_behaviorControl != null)
                {
                    NetOutgoingMessage sendMsgToClient = createOutMessage();
                    // The reply is written as the type as a short, then the weapon id, then the
                    // current holder's id, which may differ from the sender.
                    sendMsgToClient.Write((short)m_e_type);
                    sendMsgToClient.Write(weaponId);
                    sendMsgToClient.Write(weaponCur.m_behaviorControl.m_player.m_playid);
                    sendMsgToAllOkPlayer(sendMsgToClient,true);
                }
            }                      
        }


        private void TrowWeapon(player player)
        {
            // player is a Unity object, so !player is true both for null and for a destroyed
            // object; an unknown player id from handle stops here.
            if (!player)
            {
                return;
            }
            BehaviorControl BC;
            // The cached m_BehaviorControl is used when set, and GetComponent is the fallback.
            if(player.m_BehaviorControl == null)
            {
                BC = player.GetComponent<BehaviorControl>();
            }
            else
            {
                BC = player.m_BehaviorControl;
            }
            /*丢下武器*/
            if (BC.m_weapon == null)
            {
                // A player holding no weapon has nothing to drop.
                return;
            }
            BC.DropWeapon();               
        }
    }
}
