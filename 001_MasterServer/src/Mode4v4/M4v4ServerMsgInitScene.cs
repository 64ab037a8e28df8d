/*
 * Passes scene-initialisation messages received on the server side to the M4v4ClientMsgInitScene
 * handler.
 */
using Lidgren.Network;
using UnityEngine;
namespace Mode4v4
{
    class M4v4ServerMsgInitScene : base4v4ServerMsg
    {
        static M4v4ServerMsgInitScene g_msglogin;
        public M4v4ServerMsgInitScene()
		{
            m_e_type = MSCommon.Mode4v4ServerMessageType.initscene;
		}
		
		public static M4v4ServerMsgInitScene getMe()
		{
            if (g_msglogin == null)
		    {
                g_msglogin = new M4v4ServerMsgInitScene();
		    }
            return g_msglogin;
		}
        public override void handle(NetIncomingMessage msg)
        {
            // The same incoming message object is handed over, and this class reads nothing from
            // it first.
            M4v4ClientMsgInitScene.getMe().handle(msg);
        }
    
    }

}
