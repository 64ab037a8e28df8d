/*
 * Per-player state on the player server: identity and profile fields, the Lidgren connection, an
 * idle countdown and a queue of outgoing messages. Handlers enqueue through Writtenpackage.
 * pServerRoomMgr then calls loop_SendMsg each tick, which runs the idle countdown. If the player
 * was not removed, it packs the whole queue into one packet and sends it reliably. Item use is
 * staged in UseItem and applied only once the game reports game over.
 */
using System.Collections.Generic;
using System.Net;
using Lidgren.Network;
using MSCommon;
using UnityEngine;

namespace PSERVER
{
    public class pServerRoomPlayer
    {
        bool m_issend = false;
        /// <summary>
        /// Filled by Writtenpackage and drained only by loop_SendMsg.
        /// </summary>
        private Queue<NetOutgoingMessage> m_NetOutgoingMessageQueue = new Queue<NetOutgoingMessage>();
        public int m_playid = -1;
        public string m_playname = string.Empty;

        public string m_pifu = string.Empty;

        public int m_level = 1;

        public bool m_islogin = false;
        public IPEndPoint m_ip_SenderEndPoint_wan;
        public IPEndPoint m_ip_SenderEndPoint_lan;
        public NetConnection m_netConnect_pClient;
        public float m_heartTime;
        public bool m_isPServer = false;

        /// <summary>
        /// Seconds left before the player is removed for idling; resetmovetime restores 60.
        /// </summary>
        float m_time_move = 60;

        public bool m_ischangeok = false;

        public bool m_bComing_half = false;

        public string m_touxiang = string.Empty;

        public bool m_isguaji = false;

        PropType m_willuseItem = PropType.None;
        public PropType m_useItem = PropType.None;
        bool m_sendtip;

        public pServerRoomPlayer()
        {
            initSocket();
        }

      

        public bool loop()
        {
			if (pClientMsgGameOver.getMe().IsGameOver())
			{
				GameoverChangeSize();
			}

            m_time_move -= Time.deltaTime;
            // The tip is sent once per countdown, because m_sendtip blocks repeats until
            // resetmovetime. At 60 frames per second it comes after about 3000 frames (50
            // seconds).
            if (m_time_move <= 10 && !m_sendtip)
            {
                m_sendtip = true;
                pServerMsgResetStandbytime.getMe().SendTip(m_playid);
            }
            // Returns true so that loop_SendMsg skips this player's queue once exit has been
            // requested.
            if (m_time_move <= 0)
            {
                pServerMsgPlayerExitPServer.getMe().exit(m_playid);
                return true;
            }

            return false;
        }

        public void resetmovetime()
        {
            m_time_move = 60;
            m_sendtip = false;
        }

        public void initSocket()
        {

        }

        public bool isServer()
        {
            if (pServerRoomMgr.getMe().m_roomOwerPlayer == null)
            {
                return false;
            }
            if (pServerRoomMgr.getMe().m_roomOwerPlayer.m_playid == m_playid)
            {
                return true;
            }
            return false;
        }
        public void UseItem(PropType ischangeProp)
        {
	        m_willuseItem = ischangeProp;
        }

        void GameoverChangeSize()
        {
	        m_useItem = m_willuseItem;
        }

        public void Writtenpackage(NetOutgoingMessage Msg)
        {
            // Reads the leading Int16 message id and passes it to netAnalysis together with the
            // message length in bits.
            int msgid = Msg.ReadInt16();

            netAnalysis.getMe().setdata(msgid, Msg.LengthBits);
            

            m_NetOutgoingMessageQueue.Enqueue(Msg);
        }

        public NetOutgoingMessage createOutMessage()
        {
            if (masterServer_P2PMgr.getMe().m_p2pNet != null)
            {
                return masterServer_P2PMgr.getMe().m_p2pNet.CreateMessage();
            }
            return null;
        }

        public NetOutgoingMessage createOutMessage(int size)
        {
            if (masterServer_P2PMgr.getMe().m_p2pNet != null)
            {
                return masterServer_P2PMgr.getMe().m_p2pNet.CreateMessage(size);
            }
            return null;
        }

        public bool loop_SendMsg()
        {
            netAnalysis.getMe().loop_count();
			// When the countdown expires, the queued messages are left unsent on this call.
			if (loop()) {
				return true;
			}
			if (m_NetOutgoingMessageQueue.Count != 0)
            {

                // Without a server peer no packet can be built, so the queue is cleared and its
                // messages are lost.
                NetOutgoingMessage m = createOutMessage();
                if (m == null)
                {
                    m_NetOutgoingMessageQueue.Clear();
                    return false;
                }
                // Every grouped packet starts with the Int16 value 999, followed by each queued
                // message added with Write_group; three queued messages become one packet.
                m.Write((short)999);
                while (m_NetOutgoingMessageQueue.Count != 0)
                {
                    NetOutgoingMessage t = m_NetOutgoingMessageQueue.Dequeue();
                    int tsiez = m.Write_group(t);
                }
                sendMsg(m);

            }
            return false;
        }

        public NetSendResult sendMsg(NetOutgoingMessage msg)
        {
            // Without a connection nothing is sent, yet Sent is reported.
            if (m_netConnect_pClient == null)
            {
                return NetSendResult.Sent;
            }

            NetSendResult r = masterServer_P2PMgr.getMe().m_p2pNet.SendMessage(msg, m_netConnect_pClient, NetDeliveryMethod.ReliableOrdered);
            masterServer_P2PMgr.getMe().m_p2pNet.FlushSendQueue();
            return r;
        }

        public void onClose()
        {
            if (m_netConnect_pClient != null)
            {
                m_netConnect_pClient.Disconnect(string.Empty);
                m_netConnect_pClient = null;

            }
        }
    }
}
