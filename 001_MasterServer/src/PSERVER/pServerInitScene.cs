/*
 * Singleton handler for client_logic_server_InitMap that relays nothing to players: each received
 * message goes straight to pClientInitScene's handle, so both use one handling path.
 */
using MSCommon;
using Lidgren.Network;
using UnityEngine;

namespace PSERVER
{
    class pServerInitScene : basePServerMsg
    {
        static pServerInitScene g_msglogin;
        public pServerInitScene()
        {
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_server_InitMap;
        }

        public static pServerInitScene getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new pServerInitScene();
            }
            return g_msglogin;
        }

        public override void handle(NetIncomingMessage msg)
        {
            pClientInitScene.getMe().handle(msg);
        }
    }
}
