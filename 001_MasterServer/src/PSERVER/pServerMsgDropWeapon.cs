/*
 * Relays a dropped-weapon message unchanged to the room through the inherited
 * sendMsgToAllOkPlayer, passing true as its flag. getMe lazily creates the one shared instance.
 */
using Lidgren.Network;
using MSCommon;
using PCommon;

namespace PSERVER
{
    class pServerMsgDropWeapon : basePServerMsg
    {
        //掉落物品

        static pServerMsgDropWeapon g_msglogin = null;
        public pServerMsgDropWeapon()
        {
            // 服务器返回
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_WeaponDropped;
        }

        public static pServerMsgDropWeapon getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new pServerMsgDropWeapon();
            }

            return g_msglogin;
        }

        override public void handle(NetIncomingMessage msg)
        {
            sendMsgToAllOkPlayer(msg, true);
        }
    }
}
