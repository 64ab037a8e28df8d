/*
 * Shared base for 4v4 server message handlers, with virtual hooks for handle, addMsg, loop and
 * shutdown, plus helpers for sending. Sends do not go to the socket directly. They are queued on
 * each M4v4ServerRoomPlayer through Writtenpackage and leave on that player's next loop_SendMsg.
 * The broadcast helpers copy one buffer into a single outgoing message shared by every player
 * queue, and can also feed the original buffer back into the local client handler as an incoming
 * message. FloatToInt16 and Int16ToFloat form a fixed-point pair with two decimal places for
 * compact network values.
 */
using System;
using System.Linq;
using MSCommon;

namespace Mode4v4
{
    class base4v4ServerMsg
    {
        public Mode4v4ServerMessageType m_e_type = Mode4v4ServerMessageType.none;
        public base4v4ServerMsg()
        {
        }

        public virtual void shutdown()
        {

        }

        public virtual void handle(Lidgren.Network.NetIncomingMessage msg)
        {

        }


        public virtual void addMsg(Lidgren.Network.NetIncomingMessage msg)
        {

        }

        public virtual void loop()
        {

        }

        public Lidgren.Network.NetOutgoingMessage createOutMessage()
        {
            if (Singleton<M4v4ServerMgr>.getMe().m_p2pNet_M4v4 != null)
            {
                return Singleton<M4v4ServerMgr>.getMe().m_p2pNet_M4v4.CreateMessage();
            }
            return null;
        }

        static Int16 kint16min = Int16.MinValue;
        static Int16 kint16max = Int16.MaxValue;
        /// <summary>
        /// Scale for the fixed-point conversion: values keep two decimal places within roughly
        /// -327.68..327.67.
        /// </summary>
        static float kMultiplier = 100.0f;

        public static Lidgren.Network.NetIncomingMessage OutMessageToInMessage(Lidgren.Network.NetBuffer msgNetOutgoingMessage) {
            if (Singleton<M4v4ServerMgr>.getMe().m_p2pNet_M4v4 == null)
            {
            return null;
            }
               // Builds a Data-type incoming message and copies the buffer into it, so local
               // handlers can read it as if it had been received; returns null when there is no
               // peer.
               Lidgren.Network.NetIncomingMessage msgincoming =  Singleton<M4v4ServerMgr>.getMe().m_p2pNet_M4v4.CreateIncomingMessage(Lidgren.Network.NetIncomingMessageType.Data, 0);
            msgincoming.WriteEx(msgNetOutgoingMessage);
            return msgincoming;
        }

        public static Int16 FloatToInt16(float data) {

            // Rounds after scaling, then clamps to the Int16 range, e.g. 1.234f becomes 123 and
            // 400f becomes 32767 instead of wrapping.
            double converted = Math.Round(data * kMultiplier);
            double clamped = Math.Max(converted, kint16min);
            Int16 result = (Int16)Math.Min(clamped, kint16max);

            return result;
        }



        public static float Int16ToFloat(Int16 data)
        {
            // Inverse of FloatToInt16, so 123 reads back as 1.23; any precision below 0.01 is
            // lost.
            float result = data * (1.0f / kMultiplier);
            return result;
        }

        //给指定 玩家发消息
        public void sendMsg(Int32 _player_id, Lidgren.Network.NetOutgoingMessage msg)
        {
            M4v4ServerRoomPlayer p = M4v4ServerRoomMgr.getMe().getPlayer(_player_id);
            sendMsg(p, msg);
        }

        //给指定 玩家发消息
        public void sendMsg(M4v4ServerRoomPlayer _player, Lidgren.Network.NetOutgoingMessage msg)
        {
            // Players without a connection are skipped silently.
            if (_player == null) return;
            if (_player.m_netConnect_pClient == null) return;
            _player.Writtenpackage(msg);
        }


        //精准投递
        public bool sendMsgToAll(Lidgren.Network.NetBuffer msg, bool isServer = false)
        {
            // One copy is created, and the same message object is queued for every player.
            Lidgren.Network.NetOutgoingMessage msg2 = Singleton<M4v4ServerMgr>.getMe().m_p2pNet_M4v4.CreateMessage();
            msg2.Write(msg);

            for (int i = 0; i < M4v4ServerRoomMgr.getMe().m_roomplayerMap.Count; i++)
            {
                sendMsg(M4v4ServerRoomMgr.getMe().m_roomplayerMap.getDataByIndex(i), msg2);
            }

            Singleton<M4v4ServerMgr>.getMe().m_p2pNet_M4v4.FlushSendQueue();
            //server 测试代码
            if (isServer)
            {
                // Also hands the original buffer to p4v4ClientMsgMgr, so the host's own client
                // processes it.
                p4v4ClientMsgMgr.getMe().addPServerMsg(OutMessageToInMessage(msg));
            }
            return true;
        }

        //精准投递
        public bool sendMsgToAllOnlySelf(Lidgren.Network.NetBuffer msg,int playid, bool isServer = false)
        {
            Lidgren.Network.NetOutgoingMessage msg2 = Singleton<M4v4ServerMgr>.getMe().m_p2pNet_M4v4.CreateMessage();
            msg2.Write(msg);

            for (int i = 0; i < M4v4ServerRoomMgr.getMe().m_roomplayerMap.Count; i++)
            {
                M4v4ServerRoomPlayer m4V4PlayerSimulated = M4v4ServerRoomMgr.getMe().m_roomplayerMap.getDataByIndex(i);

                // Every player except the one with this id receives the message.
                if (m4V4PlayerSimulated.m_playid == playid) {
                    continue;
                }


                sendMsg(m4V4PlayerSimulated, msg2);
            }

            Singleton<M4v4ServerMgr>.getMe().m_p2pNet_M4v4.FlushSendQueue();
            //server 测试代码
            if (isServer)
            {
                p4v4ClientMsgMgr.getMe().addPServerMsg(OutMessageToInMessage(msg));
            }
            return true;
        }

      

    }
}
