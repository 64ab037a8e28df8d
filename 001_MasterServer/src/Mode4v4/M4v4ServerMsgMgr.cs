/*
 * Registers and dispatches the 4v4 server's message handlers. getMe builds the single instance on
 * first use, and init registers the handlers in a static map keyed by each handler's m_e_type.
 * Each frame, loop first pushes every room player's outgoing queue, then ticks every handler.
 * Incoming Data arrives as a massageGroup that packs several sub-messages. handle unpacks each one
 * into a fresh message and routes it by its Int16 type. shutdown rebuilds the map.
 */
using Lidgren.Network;
using MSCommon;
using PSERVER;
using System.Linq;

namespace Mode4v4
{
    internal class M4v4ServerMsgMgr
    {
        private static M4v4ServerMsgMgr g_clientMsgMgr;
        /// <summary>
        /// Static and keyed by m_e_type, so a later handler registered with the same type replaces
        /// the earlier one.
        /// </summary>
        static gameMap<Mode4v4ServerMessageType, base4v4ServerMsg> m_baseMsgMap = new gameMap<Mode4v4ServerMessageType, base4v4ServerMsg>();


        public M4v4ServerMsgMgr()
        {
        }

        public static M4v4ServerMsgMgr getMe()
        {
            if (g_clientMsgMgr == null)
            {
                g_clientMsgMgr = new M4v4ServerMsgMgr();
                // init runs only when the instance is first created. After that, the map is only
                // refilled by shutdown.
                g_clientMsgMgr.init();
            }
            return g_clientMsgMgr;
        }

        public void init()
        {
            addMsg(M4v4ServerMsgHeart.getMe());
            addMsg(M4v4ServerMsgChange4v4MapOk.getMe());
            addMsg(M4v4ServerMsgChangeState.getMe());
            addMsg(M4V4ServerMsgChangeWeapon.getMe());
            addMsg(M4v4ServerMsgChat.getMe());
            addMsg(M4v4ServerMsgCreateBulletEffect.getMe());
            addMsg(M4v4ServerMsgCreatePlayer.getMe());
            addMsg(M4v4ServerMsgCreateWeaponModel.getMe());
            addMsg(M4v4ServerMsgLogin.getMe());
            addMsg(M4v4ServerMsgNetObjDestroy.getMe());
            addMsg(M4v4ServerMsgOBjSync.getMe());
            addMsg(M4v4ServerMsgPickUpWeapon.getMe());
            addMsg(M4v4ServerMsgPlayerAttack.getMe());
            addMsg(M4v4ServerMsgPlayerDeath.getMe());
            addMsg(M4v4ServerMsgPlayerHp.getMe());
            addMsg(M4v4ServerMsgPlayerPosRotition.getMe());
            addMsg(M4v4ServerMsgPlayerAim.getMe());
            addMsg(M4v4ServerMsgPlayerExitPServer.getMe());
            addMsg(M4v4ServerMsgPlayerAddForce.getMe());
            addMsg(M4v4ServerMsgResurgence.getMe());
            addMsg(M4v4ServerMsgGameTimeCount.getMe());
            addMsg(M4v4ServerMsgPlayerDeadUpdate.getMe());
            addMsg(M4v4ServerMsgPlayerCurGoldUpdate.getMe());
            addMsg(M4v4ServerMsgGameOver.getMe());
            addMsg(M4v4ServerMsgGameStart.getMe());
            addMsg(M4v4ServerMsgSetInitialWeapon.getMe());
            addMsg(M4v4ServerMsgSetTeam.getMe());
            addMsg(M4v4ServerMsgPlayerExitPipei.getMe());
            addMsg(M4V4ServerMsgReleaseSkill.getMe());
            addMsg(M4v4ServerMsgCreateAllSpark.getMe());
            addMsg(M4v4ServerMsgDestroyAllSpark.getMe());
            addMsg(M4v4ServerMsgSendEmoji.getMe());
            addMsg(M4v4ServerMsgInitScene.getMe());
            addMsg(M4v4ServerMsgDropWeapon.getMe());
            addMsg(M4v4ServerMsgResetSyncObject.getMe());
        }

        public void shutdown()
        {
            // Handlers whose shutdown clears their static instance get new objects from the getMe
            // calls in init. The map is cleared first so no old handler stays registered.
            for (int i = 0; i < m_baseMsgMap.Count; i++)
            {
                m_baseMsgMap.getDataByIndex(i).shutdown();
            }
            m_baseMsgMap.Clear();
            init();
        }

        void addMsg(base4v4ServerMsg data)
        {
            m_baseMsgMap.AddOrReplace(data.m_e_type, data);
        }

        public void loop()
        {
            // Sending runs before the handler loops, so messages queued by handlers this frame go
            // out on the next frame's pass.
            loop_sendall();
            for (int i = 0; i < m_baseMsgMap.Count; i++)
            {
                m_baseMsgMap.getDataByIndex(i).loop();
            }
        }

        /// <summary>
        /// Calls loop_SendMsg on each room player. A true result closes that player and ends the
        /// pass for this frame, so any players after it wait until the next frame.
        /// </summary>
        public void loop_sendall()
        {
            for (int i = 0; i < M4v4ServerRoomMgr.getMe().m_roomplayerMap.Count; i++)
            {
                var _roomplayer = M4v4ServerRoomMgr.getMe().m_roomplayerMap.getDataByIndex(i);
                if (_roomplayer == null)
                {
                    continue;
                }

                if (_roomplayer.loop_SendMsg())
                {
                    _roomplayer.onClose();
                    return;
                }
            }
        }

        /// <summary>
        /// Returns true only when the outer type is not massageGroup; that message is logged and
        /// dropped. Otherwise it returns false once all sub-messages have been dispatched.
        /// </summary>
        public bool handle(NetIncomingMessage msg, Mode4v4ServerMessageType e_MasterServerMessageType)
        {
            NetIncomingMessageType e_incType = msg.MessageType;
            switch (e_incType)
            {
                case NetIncomingMessageType.DebugMessage:
                    break;
                case NetIncomingMessageType.Data:
                    // Marks the outer message as not coming from the master server before its
                    // sub-messages are unpacked.
                    msg.m_isMasterServerMsg = false;

                    if (e_MasterServerMessageType != Mode4v4ServerMessageType.massageGroup)
                    {
                        logMgr.log("PServer Handle error  DaluandouServerMessageType : " + e_MasterServerMessageType);
                        return true;
                    }

                    while (true)
                    {
                        // Each sub-message is copied into its own incoming message created from
                        // the NetServer, so handlers can read it from the start with their usual
                        // Read calls.
                        NetIncomingMessage newData = Singleton<M4v4ServerMgr>.getMe().m_p2pNet_M4v4.CreateIncomingMessage(NetIncomingMessageType.Data, 1000);

                        // Read_group returning null or an empty array means no packed sub-message
                        // remains, and the loop ends.
                        byte[] buff = msg.Read_group();
                        if (buff == null)
                        {
                            break;
                        }
                        if (buff.Count() == 0)
                        {
                            break;
                        }

                        newData.Write(buff, buff.Length);

                        Mode4v4ServerMessageType _MasterServerMessageType = (Mode4v4ServerMessageType)newData.ReadInt16();
                        // Login is the only type routed with msg.SenderConnection, and it goes
                        // straight to M4v4ServerMsgLogin rather than through the map.
                        if (_MasterServerMessageType == Mode4v4ServerMessageType.client_logic_login)
                        {
                            NetConnection cdata = msg.SenderConnection;
                            M4v4ServerMsgLogin.getMe().handle(newData, cdata);
                        }
                        else
                        {
                            base4v4ServerMsg msgdata;
                            if (m_baseMsgMap.TryGetValue(_MasterServerMessageType, out msgdata))
                            {
                                msgdata.handle(newData);
                            }
                            else
                            {
                                // An unregistered type is logged and skipped, and the remaining
                                // sub-messages are still processed.
                                logMgr.log("PServer Handle error  _MasterServerMessageType : " + _MasterServerMessageType);
                            }
                        }
                    }

                    break;
            }
            return false;
        }
    }
}
