/*
 * Relays one-shot state changes of network-synced scene objects. Each message holds the type, an
 * eOBjState code and the object's Int64 id, sometimes followed by extra fields. The receiver finds
 * the object through NetWorkplayerManager, fetches the component for that state and triggers it.
 * The three SendObjectState overloads produce the layouts the handler cases expect: id only, id
 * plus a bool, or id plus player id and rig index.
 */
using UnityEngine;
using System;
using Lidgren.Network;


class pClientMsgOBjState : basePClientMsg
{
    static pClientMsgOBjState g_msglogin = null;
    public pClientMsgOBjState()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_ObjectState;
    }
    
    public static pClientMsgOBjState getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new pClientMsgOBjState();
        }

        return g_msglogin;
    }

    /// <summary>
    /// Id-only layout, matching the bomb and ice sound cases in handle().
    /// </summary>
    public void SendObjectState(eOBjState state, Int64 index)
    {
        NetOutgoingMessage msg = createOutMessage();

        msg.Write((short)m_e_type);
        msg.Write((int)state);
        msg.Write(index);

        clientMsgMgr.getMe().Writtenpackage(msg);
    }

    /// <summary>
    /// On the receiver, the bool chooses Open or Close in the wind and flaming gear cases.
    /// </summary>
    public void SendObjectState(eOBjState state, Int64 index, bool isOpen)
    {
        NetOutgoingMessage msg = createOutMessage();

        msg.Write((short)m_e_type);
        msg.Write((int)state);
        msg.Write(index);
        msg.Write(isOpen);

        clientMsgMgr.getMe().Writtenpackage(msg);
    }

    /// <summary>
    /// On the receiver, player id and rig index feed Glue.AddJoint.
    /// </summary>
    public void SendObjectState(eOBjState state, Int64 index, int playerid, int rigindex)
    {
        NetOutgoingMessage msg = createOutMessage();

        msg.Write((short)m_e_type);
        msg.Write((int)state);
        msg.Write(index);
        msg.Write(playerid);
        msg.Write(rigindex);

        clientMsgMgr.getMe().Writtenpackage(msg);
    }


    public override void handle(NetIncomingMessage msg)
    {
        // A state with no matching case does nothing and leaves the rest of the message unread.
        int state = msg.ReadInt32();

        switch ((eOBjState)state)
        {
            case eOBjState.eOBjState_bome:
                Int64 boomId = msg.ReadInt64();

                NetworkSyncObject boomObj = Singleton<NetWorkplayerManager>.getMe().GetNetSyncableObjectByID(boomId);

                // Each case returns early when the object or its component is missing, before
                // reading any remaining fields.
                if (!boomObj)
                    return;
                ExplosionCase etmp = boomObj.GetComponent<ExplosionCase>();
                if (!etmp)
                    return;
                etmp.StartBoom();
                break;
            case eOBjState.eOBjState_WindOpenOrClose:
                Int64 WindId = msg.ReadInt64();

                NetworkSyncObject WindObj = Singleton<NetWorkplayerManager>.getMe().GetNetSyncableObjectByID(WindId);

                if (!WindObj)
                    return;
                Wind wind = WindObj.GetComponent<Wind>();
                if (!wind)
                    return;
                // The flag follows the id: true calls Open and false calls Close, the same rule as
                // the flaming gear case.
                bool isCount = msg.ReadBoolean();
                if(isCount)
                {
                    wind.Open();
                }else
                {
                    wind.Close();
                }
                
                break;
            case eOBjState.eOBjState_FlamingGearOpenOrClose:
                Int64 FlamingGearId = msg.ReadInt64();

                NetworkSyncObject FlamingGearObj = Singleton<NetWorkplayerManager>.getMe().GetNetSyncableObjectByID(FlamingGearId);

                if (!FlamingGearObj)
                    return;
                FlamingGear flamingGear = FlamingGearObj.GetComponent<FlamingGear>();
                if (!flamingGear)
                    return;
                bool isCountFlamingGear = msg.ReadBoolean();
                if (isCountFlamingGear)
                {
                    flamingGear.Open();
                }
                else
                {
                    flamingGear.Close();
                }

                break;
            case eOBjState.eOBjState_glue:
                Int64 glueId = msg.ReadInt64();
                NetworkSyncObject glueObj = Singleton<NetWorkplayerManager>.getMe().GetNetSyncableObjectByID(glueId);

                if (!glueObj)
                    return;
                // Glue is searched in the children, while the other components must sit on the
                // synced object itself.
                Glue glue = glueObj.GetComponentInChildren<Glue>();
                if (!glue)
                    return;
                // These are read only after the lookup succeeds, and must stay in the order player
                // id then rig index, as the sender writes them.
                int playerid = msg.ReadInt32();
                int rigindex = msg.ReadInt32();
                glue.AddJoint(playerid, rigindex);
                break;
            case eOBjState.eOBjState_IceSound:
                Int64 IceSoundId = msg.ReadInt64();

                NetworkSyncObject IceSoundObj = Singleton<NetWorkplayerManager>.getMe().GetNetSyncableObjectByID(IceSoundId);

                if (!IceSoundObj)
                    return;
                SoundEffet soundEffets = IceSoundObj.GetComponent<SoundEffet>();
                if (!soundEffets)
                    return;
                soundEffets.PlaySound();
                break;

        }

    }
}
