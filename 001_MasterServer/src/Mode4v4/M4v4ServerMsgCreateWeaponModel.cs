/*
 * Relays the CreateWeaponModel message from one client to all clients unchanged. shutdown releases
 * the singleton, so the next getMe creates a new instance.
 */
using Lidgren.Network;
using UnityEngine;
using MSCommon;
namespace Mode4v4
{
    class M4v4ServerMsgCreateWeaponModel : base4v4ServerMsg
    {
        static M4v4ServerMsgCreateWeaponModel Instance;
        public M4v4ServerMsgCreateWeaponModel()
            : base()
        {
            m_e_type = MSCommon.Mode4v4ServerMessageType.CreateWeaponModel;
        }


        public static M4v4ServerMsgCreateWeaponModel getMe()
        {
            if (Instance == null)
            {
                Instance = new M4v4ServerMsgCreateWeaponModel();
            }
            return Instance;
        }

        public override void shutdown()
        {
            Instance = null;
        }

        public override void handle(NetIncomingMessage msg)
        {
            // The payload is not parsed or checked here.
            sendMsgToAll(msg, true);
        }

    }

}
