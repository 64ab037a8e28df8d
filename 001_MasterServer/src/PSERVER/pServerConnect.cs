/*
 * Singleton handler registered under client_logic_server_connect; it overrides neither handle nor
 * loop, so messages of this type reach the base no-op methods.
 */
using UnityEngine;
using Lidgren.Network;

using MSCommon;

namespace PSERVER
{
    class pServerConnect : basePServerMsg
    {
        static pServerConnect g_msglogin;
        public pServerConnect()
        {
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_server_connect;
        }

        public static pServerConnect getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new pServerConnect();
            }
            return g_msglogin;
        }
    }
}
