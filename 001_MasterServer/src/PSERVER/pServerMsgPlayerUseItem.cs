/*
 * Handles a player's item use. After the message is copied for relaying, handle reads the player
 * id and an Int32 cast to PropType. The item is applied to the matching pServerRoomPlayer before
 * the copy goes out through sendMsgToAllOkPlayer.
 */
using MSCommon;
using Lidgren.Network;

namespace PSERVER
{
    class pServerMsgPlayerUseItem : basePServerMsg
    {
        private static pServerMsgPlayerUseItem g_msglogin = null;
        public pServerMsgPlayerUseItem()
        {
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_playeruseItem;
        }
        public static pServerMsgPlayerUseItem getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new pServerMsgPlayerUseItem();
            }
            return g_msglogin;
        }
        public override void handle(NetIncomingMessage msg)
        {
            NetOutgoingMessage NetOutmsg = createOutMessage();
            NetOutmsg.WriteEx(msg);

            int playerid = msg.ReadInt32();//开始玩家的唯一id
            PropType _proptype = (PropType)msg.ReadInt32();
            pServerRoomPlayer _player = pServerRoomMgr.getMe().getPlayer(playerid);
            // For an unknown player id no item is applied and nothing is relayed.
            if (_player == null)
            {
                return;
            }
            _player.UseItem(_proptype);
            sendMsgToAllOkPlayer(NetOutmsg, false);
        }

    }
  
}
