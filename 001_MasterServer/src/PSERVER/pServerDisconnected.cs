/*
 * Singleton handler registered under client_logic_server_disconnect; it overrides neither handle
 * nor loop, so messages of this type reach the base no-op methods.
 */
using UnityEngine;
using Lidgren.Network;

using MSCommon;

namespace PSERVER
{
    class pServerDisconnected : basePServerMsg
    {
        static pServerDisconnected g_msglogin;
        public pServerDisconnected()
        {
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_server_disconnect;
        }

        public static pServerDisconnected getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new pServerDisconnected();
            }
            return g_msglogin;
        }

    }
}
