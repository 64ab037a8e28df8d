/*
 * Forwards the DestroyAllSpark message unchanged to every client, through one instance that getMe
 * creates lazily.
 */
using Lidgren.Network;
using UnityEngine;
using MSCommon;
namespace Mode4v4
{
    class M4v4ServerMsgDestroyAllSpark : base4v4ServerMsg
    {
        static M4v4ServerMsgDestroyAllSpark Instance;
        public M4v4ServerMsgDestroyAllSpark()
            : base()
        {
            m_e_type = MSCommon.Mode4v4ServerMessageType.DestroyAllSpark;
        }


        public static M4v4ServerMsgDestroyAllSpark getMe()
        {
            if (Instance == null)
            {
                Instance = new M4v4ServerMsgDestroyAllSpark();
            }
            return Instance;
        }

        public override void handle(NetIncomingMessage msg)
        {
            // Nothing is read from msg, and this handler keeps no state of its own for this
            // message.
            sendMsgToAll(msg, true);
        }

    }

}
