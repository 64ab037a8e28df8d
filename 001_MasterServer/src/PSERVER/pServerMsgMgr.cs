/*
 * Central dispatcher for player-server traffic. getMe creates the singleton, and init registers
 * one handler instance per message type in the static m_baseMsgMap. Each loop call first lets
 * pServerRoomMgr flush every player's queued output, then runs each registered handler's loop step
 * in registration order. handle unpacks an incoming grouped Data message into its sub-messages and
 * routes each one to the handler registered for its type. Login is treated separately because its
 * handler needs the sender connection.
 */
using System;
using System.Linq;
using UnityEngine;

using Lidgren.Network;

namespace PSERVER
{
    class pServerMsgMgr
    {
        static pServerMsgMgr g_clientMsgMgr;

        /// <summary>
        /// Static, so it is shared by all instances; keys are message types, and values are the
        /// singleton handler for each type.
        /// </summary>
        static gameMap<MSCommon.DaluandouServerMessageType, basePServerMsg> m_baseMsgMap = new gameMap<MSCommon.DaluandouServerMessageType, basePServerMsg>();
        public pServerMsgMgr()
        {

        }

        public static pServerMsgMgr getMe()
        {
            if (g_clientMsgMgr == null)
            {
                g_clientMsgMgr = new pServerMsgMgr();
                g_clientMsgMgr.init();
            }
            return g_clientMsgMgr;
        }


        /// <summary>
        /// Each handler's constructor sets m_e_type, so this list decides which types can be
        /// dispatched; a type missing here is only logged when received.
        /// </summary>
        public void init()
        {
            // Registered so that its loop step runs, but handle intercepts login before the map
            // lookup.
            addMsg(clientServerMsgLogin.getMe());
            addMsg(clientServerMsgCreateOBj.getMe());
            addMsg(pServerMsgPlayerPosRotition.getMe());
            addMsg(pServerMsgChat.getMe());
            addMsg(pServerMsgHeart.getMe());
            addMsg(pServerMsgChangeMap.getMe());
            addMsg(pServerInitScene.getMe());
            addMsg(pServerMsgCreatePlayer.getMe());
            addMsg(pServerMsgGetMapInfo.getMe());
            addMsg(pServerMsgPlayerAttack.getMe());
            addMsg(pServerMsgIsServer.getMe());
            addMsg(pServerMsgDropWeapon.getMe());
            addMsg(pServerMsgResetPlayerPos.getMe());
            addMsg(pServerMsgPlayerAddForce.getMe());
            addMsg(pServerMsgPlayerExitPServer.getMe());
            addMsg(pServerMsgPing.getMe());
            addMsg(pServerMsgGrounp.getMe());
            addMsg(pServerMsgWeaponDropFromPlayerHand.getMe());
            addMsg(pServerMsgPlayerHp.getMe());
            addMsg(pServerMsgHuangguan.getMe());
            addMsg(pServerMsgPlayerPickUpWeapon.getMe());
            addMsg(pServerMsgGameOver.getMe());
            addMsg(pServerMsgPlayerDeath.getMe());
            addMsg(pServerMsgNetObjDestroy.getMe());
            addMsg(pServerMsgChangeState.getMe());
            addMsg(pServerMsgSnakeTarget.getMe());
            addMsg(pServerMsgThrowWeapon.getMe());
            addMsg(pServerMsgCreateBullet.getMe());
            addMsg(pServerConnect.getMe());
            addMsg(pServerDisconnected.getMe());
            addMsg(pServerMsgCreateBulletEffect.getMe());

            addMsg(pServerMsgOBjState.getMe());
            addMsg(pServerMsgOBjSync.getMe());

            addMsg(pServerMsgBossRobot.getMe());
            addMsg(pServerMsgPlaneBoss.getMe());
            addMsg(pServerMsgBossShark.getMe());
            addMsg(pServerMsgBossSnowMan.getMe());
            addMsg(pServerMsgBossLavaTortoise.getMe());
            addMsg(PServerMsgResetSyncObject.getMe());

            addMsg(pServerMsgUpdataLevelGoldExp.getMe());
            addMsg(pServerMsgAddGoldExp.getMe());
            addMsg(pServerMsgChangeMapOver.getMe());
            

            addMsg(pServerMsgSendGuaji.getMe());
            addMsg(pServerMsgPlayerUseItem.getMe());
            // 玩家说话状态
            addMsg(pServerMsgVoiceState.getMe());

            addMsg(pServerMsgResetStandbytime.getMe());

            addMsg(pServerMsgReleaseSkill.getMe());
            addMsg(pServerMsgCreateAllSpark.getMe());    

            addMsg(pServerMsgDestroyAllSpark.getMe());

            addMsg(pServerMsgSendEmoji.getMe());

            addMsg(pServerMsgCreateAutoMap.getMe());

            addMsg(pServerMsgSpace_baseAim.getMe());

            addMsg(pServerMsgFlySwordSync.getMe());    

            addMsg(pServerMsgFlyMechaSync.getMe());

            addMsg(pServerMsgFlyMechaAttack.getMe());

            
            addMsg(pServerMsgFlyMechaDead.getMe());
            
            addMsg(pServerMsgMapGezi.getMe());

            addMsg(pServerCreateBoomDan.getMe());

    }

        void shutdown()
        {
        }

        void addMsg(basePServerMsg data)
        {
            m_baseMsgMap.Add(data.m_e_type, data);
        }


        /// <summary>
        /// Output is flushed before the handler loops run, so messages those loops queue wait for
        /// the next call.
        /// </summary>
        public void loop()
        {
            loop_sendall();
            for (int i = 0; i < m_baseMsgMap.Count; i++)
            {
                m_baseMsgMap.getDataByIndex(i).loop();
            }
        }

        public void loop_sendall()
        {
            pServerRoomMgr.getMe().loop_sendall();
        }

        /// <summary>
        /// Returns true when no server peer exists or the outer type is not group, and false
        /// otherwise; non-Data messages are ignored.
        /// </summary>
        public bool handle(NetIncomingMessage msg, MSCommon.DaluandouServerMessageType e_MasterServerMessageType)
        {
            if (!pServerMgr.getMe().isStart())
            {
                return true;
            }
            switch (msg.MessageType)
            {
                case NetIncomingMessageType.Data:
                    {
                        // Marks the outer message as not coming from the master server before its
                        // contents are dispatched.
                        msg.m_isMasterServerMsg = false;
                        {
                            // Only a group envelope is accepted here; any other outer type is
                            // logged and the whole message is dropped.
                            if (e_MasterServerMessageType != MSCommon.DaluandouServerMessageType.group)
                            {
                                logMgr.log("PServer Handle error  DaluandouServerMessageType : " + e_MasterServerMessageType + "");
                                return true;
                            }

                            // Reads sub-messages until Read_group returns null or an empty array.
                            // Example: a group holding a login and a chat message runs the login
                            // branch, then the chat handler, then stops.
                            while (true)
                            {
                                basePServerMsg baseData;
                                // Each sub-message gets its own incoming message (initial capacity
                                // 1000), so its handler reads from the start, beginning with the
                                // Int16 type.
                                NetIncomingMessage m = masterServer_P2PMgr.getMe().m_p2pNet.CreateIncomingMessage(NetIncomingMessageType.Data, 1000);
                                byte[] grounp_msg = msg.Read_group();
                                if (grounp_msg == null)
                                {
                                    break;
                                }
                                if (grounp_msg.Count() == 0)
                                {
                                    break;
                                }
                                m.Write(grounp_msg, grounp_msg.Length);
                                MSCommon.DaluandouServerMessageType _MasterServerMessageType = (MSCommon.DaluandouServerMessageType)m.ReadInt16();
                                // Login needs the outer message's sender connection, which the
                                // freshly created sub-message does not carry.
                                if (_MasterServerMessageType == MSCommon.DaluandouServerMessageType.client_logic_server_login)
                                {
                                    NetConnection senderConnection = msg.SenderConnection;
                                    clientServerMsgLogin.getMe().handle(m, senderConnection);
                                }
                                else if (m_baseMsgMap.TryGetValue(_MasterServerMessageType, out baseData) == true)
                                {
                                    baseData.handle(m);
                                }
                                else
                                {
                                    // An unknown type is logged and skipped; later sub-messages in
                                    // the same group are still processed.
                                    logMgr.log("PServer Handle error  _MasterServerMessageType : " + _MasterServerMessageType + "");
                                }
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
            return false;
        }

    }
}
