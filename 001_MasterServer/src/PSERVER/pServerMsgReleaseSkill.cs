/*
 * Relays a skill-release message. handle reads none of its fields and passes the incoming message
 * unchanged to sendMsgToAllOkPlayer with true.
 */
using Lidgren.Network;
using MSCommon;
using UnityEngine;

/// <summary>
/// 玩家释放技能
/// </summary>
namespace PSERVER
{
    class pServerMsgReleaseSkill : basePServerMsg
    {
        private static pServerMsgReleaseSkill g_msglogin = null;
        public pServerMsgReleaseSkill()
        {
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_ReleaseSkill;
        }
        public static pServerMsgReleaseSkill getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new pServerMsgReleaseSkill();
            }
            return g_msglogin;
        }
        public override void handle(NetIncomingMessage msg)
        {
            sendMsgToAllOkPlayer(msg, true);           
        }


    }
}
