/*
 * Base class for the handlers the message manager dispatches on, plus shared helpers for building
 * and sending Lidgren messages to room players. Each subclass sets m_e_type, which is its key in
 * the registry, and overrides handle for incoming messages. Most send helpers do not transmit
 * directly: sendMsg enqueues into the player's outgoing queue, which pServerRoomPlayer later packs
 * into one grouped packet. The broadcast helpers walk pServerRoomMgr's player map. When isServer
 * is true, they also push a copy back into local processing through clientMsgMgr.
 */
using Lidgren.Network;

namespace PSERVER {
    class basePServerMsg {
        /// <summary>
        /// Stays none unless a subclass constructor sets it; the manager registers each handler
        /// under this value.
        /// </summary>
        public MSCommon.DaluandouServerMessageType m_e_type = MSCommon.DaluandouServerMessageType.none;
        public basePServerMsg() {
        }
        public virtual void handle(NetIncomingMessage msg) {
        }
        public virtual void addMsg(NetIncomingMessage msg) {
        }
        public virtual void loop() {
        }
        /// <summary>
        /// Copies an outgoing buffer into a fresh Data incoming message so local code can process
        /// what was broadcast; returns null when no peer exists.
        /// </summary>
        public static NetIncomingMessage OutMessageToInMessage(NetBuffer msgNetOutgoingMessage) {
            if (masterServer_P2PMgr.getMe().m_p2pNet == null) {
                return null;
            }
            NetIncomingMessage msg = masterServer_P2PMgr.getMe().m_p2pNet.CreateIncomingMessage(NetIncomingMessageType.Data, 0);

            msg.WriteEx(msgNetOutgoingMessage);

            return msg;
        }
        /// <summary>
        /// An unknown id yields null from getPlayer, which the overload below ignores.
        /// </summary>
        public void sendMsg(int _player_id, NetOutgoingMessage msg) {
            pServerRoomPlayer roomplayer = pServerRoomMgr.getMe().getPlayer(_player_id);
            sendMsg(roomplayer, msg);
        }
        /// <summary>
        /// Unlike sendMsg, this sends at once with ReliableOrdered delivery and flushes, bypassing
        /// the per-player queue; the send result is not returned.
        /// </summary>
        public bool sendMsg_new(pServerRoomPlayer _player, NetOutgoingMessage msg) {
            if (_player == null) {
                return false;
            }
            if (_player.m_netConnect_pClient == null) {
                return false;
            }
            NetSendResult r = masterServer_P2PMgr.getMe().m_p2pNet.SendMessage(msg, _player.m_netConnect_pClient, NetDeliveryMethod.ReliableOrdered);
            masterServer_P2PMgr.getMe().m_p2pNet.FlushSendQueue();
            return true;
        }
        public void sendMsg(pServerRoomPlayer _player, NetOutgoingMessage msg) {
            if (_player == null) {
                return;
            }
            if (_player.m_netConnect_pClient == null) {
                return;
            }
            // Only queued here; transmission happens when the player's loop_SendMsg runs.
            _player.Writtenpackage(msg);
        }
        public NetOutgoingMessage createOutMessage() {
            if (masterServer_P2PMgr.getMe().m_p2pNet != null) {
                return masterServer_P2PMgr.getMe().m_p2pNet.CreateMessage();
            }
            return null;
        }
        public bool sendMsgToAll(NetBuffer msg, bool isServer = false) {
            gameMap<int, pServerRoomPlayer> pl = pServerRoomMgr.getMe().m_roomplayerMap;
            for (int i = 0; i < pl.Count; i++) {
                // Each player's queue gets its own message holding a copy of msg's bytes.
                NetOutgoingMessage r = masterServer_P2PMgr.getMe().m_p2pNet.CreateMessage();
                r.Write(msg);
                sendMsg(pl.getDataByIndex(i), r);
            }
            masterServer_P2PMgr.getMe().m_p2pNet.FlushSendQueue();
            if (isServer) {
                clientMsgMgr.getMe().addPServerMsg(OutMessageToInMessage(msg));
            }
            return true;
        }
        public bool sendMsgToAllOnlySelf(NetBuffer msg, int playid, bool isServer = false) {
            gameMap<int, pServerRoomPlayer> pl = pServerRoomMgr.getMe().m_roomplayerMap;
            for (int i = 0; i < pl.Count; i++) {
                // Every player except playid receives the message.
                if (pl.getKeyByIndex(i) != playid) {
                    NetOutgoingMessage r = masterServer_P2PMgr.getMe().m_p2pNet.CreateMessage();
                    r.Write(msg);
                    sendMsg(pl.getDataByIndex(i), r);
                }
            }
            if (isServer) {
                clientMsgMgr.getMe().addPServerMsg(OutMessageToInMessage(msg));
            }
            return true;
        }
        public bool sendMsgToAllOkPlayer(NetBuffer msg, bool isServer = false, bool bixufa = false) {
            gameMap<int, pServerRoomPlayer> pl = pServerRoomMgr.getMe().m_roomplayerMap;
            for (int i = 0; i < pl.Count; i++) {
                NetOutgoingMessage r = masterServer_P2PMgr.getMe().m_p2pNet.CreateMessage();
                r.Write(msg);

                pServerRoomPlayer cl = pl.getDataByIndex(i);
                // Players without m_ischangeok are skipped unless bixufa forces delivery.
                if (!cl.m_ischangeok) {
                    if (bixufa) {
                        sendMsg(cl, r);
                    }
                    continue;
                }

                sendMsg(cl, r);
            }

            if (isServer) {
                clientMsgMgr.getMe().addPServerMsg(OutMessageToInMessage(msg));
            }
            return true;
        }
        public bool sendMsgToAllOkPlayerOnlySelf(NetOutgoingMessage msg, int playid, bool isServer = false) {
            gameMap<int, pServerRoomPlayer> pl = pServerRoomMgr.getMe().m_roomplayerMap;
            for (int i = 0; i < pl.Count; i++) {
                NetOutgoingMessage r = masterServer_P2PMgr.getMe().m_p2pNet.CreateMessage();
                // Copies the message type along with the bytes; players without m_ischangeok and
                // the player playid are both skipped.
                r.m_messageType = msg.m_messageType;
                r.Write(msg);

                pServerRoomPlayer cl = pl.getDataByIndex(i);
                if (!cl.m_ischangeok) {
                    continue;
                }
                if (pl.getKeyByIndex(i) == playid) {
                    continue;
                }

                sendMsg(cl, r);
            }
            masterServer_P2PMgr.getMe().m_p2pNet.FlushSendQueue();

            if (isServer) {
                clientMsgMgr.getMe().addPServerMsg(OutMessageToInMessage(msg));
            }
            return true;
        }
    }
}
