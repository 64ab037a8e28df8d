/*
 * Receives the local gold value from the server. handle reads one Int32 and passes it straight to
 * SetGold on the current scene's M4v4Mgr. getMe and shutdown manage one shared instance.
 */
using UnityEngine;
using Lidgren.Network;
using MSCommon;

class M4v4ClientMsgPlayerCurGoldUpdate : base4v4ClientMsg
{
    static M4v4ClientMsgPlayerCurGoldUpdate Instance;



    public M4v4ClientMsgPlayerCurGoldUpdate()
    {
        m_e_type = Mode4v4ServerMessageType.PlayerCurGoldUpdate;
    }

    public static new M4v4ClientMsgPlayerCurGoldUpdate getMe()
    {
        if (Instance == null)
        {
            Instance = new M4v4ClientMsgPlayerCurGoldUpdate();
        }
        return Instance;
    }

    public override void shutdown()
    {
        Instance = null;
    }


    public override void handle(NetIncomingMessage msg)
    {
        int golid = msg.ReadInt32();
        SingletonCurScene<M4v4Mgr>.getMe().SetGold(golid);


    }

}
