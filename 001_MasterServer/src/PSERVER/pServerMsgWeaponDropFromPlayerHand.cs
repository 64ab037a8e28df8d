/*
 * Relays a message that a weapon dropped from a player's hand. handle forwards it unread and
 * unchanged to sendMsgToAllOkPlayer with true.
 */
using MSCommon;
using Lidgren.Network;

namespace PSERVER
{
    /// <summary>
    /// 玩家丢下武器
    /// </summary>
    class pServerMsgWeaponDropFromPlayerHand : basePServerMsg
    {
        private static pServerMsgWeaponDropFromPlayerHand Instance = null;

        public pServerMsgWeaponDropFromPlayerHand()
        {
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_WeaponDropFromPlayerHand;
        }

        public static pServerMsgWeaponDropFromPlayerHand getMe()
        {
            if (Instance == null)
            {
                Instance = new pServerMsgWeaponDropFromPlayerHand();
            }
            return Instance;
        }

        public override void handle(NetIncomingMessage msg)
        {
            sendMsgToAllOkPlayer(msg,true);
        }
    }

}
