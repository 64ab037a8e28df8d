/*
 * Forwards the incoming CreateAllSpark message unchanged to all clients, using a single instance
 * that getMe creates on first use.
 */
using Lidgren.Network;
using UnityEngine;
using MSCommon;
namespace Mode4v4
{
    class M4v4ServerMsgCreateAllSpark : base4v4ServerMsg
    {
        static M4v4ServerMsgCreateAllSpark Instance;
        public M4v4ServerMsgCreateAllSpark()
            : base()
        {
            m_e_type = MSCommon.Mode4v4ServerMessageType.CreateAllSpark;
        }


        public static M4v4ServerMsgCreateAllSpark getMe()
        {
            if (Instance == null)
            {
                Instance = new M4v4ServerMsgCreateAllSpark();
            }
            return Instance;
        }

        public override void handle(NetIncomingMessage msg)
        {
            // No field is read, so the payload reaches sendMsgToAll exactly as the sender wrote
            // it.
            sendMsgToAll(msg, true);
        }

    }

}
