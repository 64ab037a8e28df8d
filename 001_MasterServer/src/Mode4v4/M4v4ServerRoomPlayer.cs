/*
 * Tracks one connected player in a 4v4 server room: profile, team and loadout, a queue of outgoing
 * messages, a heartbeat countdown and match statistics. Other code queues messages through
 * Writtenpackage, and loop_SendMsg, called once per frame, packs everything queued into one
 * reliable-ordered packet and reports whether the heartbeat has run out. Kill and death hooks
 * update streak counters and a running gold total. At match end, ChangeLadderScore,
 * SetWeaponJIangli and SendGold report results to the management server. onClose marks the player
 * as having left, which later blocks any weapon reward.
 */
using System;
using System.Collections.Generic;

namespace Mode4v4
{
    public class M4v4ServerRoomPlayer
    {
        public int m_playid = -1;
        public string m_playname = string.Empty;
        public string m_pifu = string.Empty;
        public int m_level = 1;
        public int m_LadderScore;

        public E_WeaponType m_WeaponMain = E_WeaponType.gun_fanbao;
        public E_WeaponType m_WeaponFu = E_WeaponType.gun_laser;

        public ETeam m_team = ETeam.Red;
        public string m_touxiang = string.Empty;

        public bool m_islogin = false;

        /// <summary>
        /// Messages wait here until the next loop_SendMsg, which sends them all together in one
        /// packet.
        /// </summary>
        Queue<Lidgren.Network.NetOutgoingMessage> m_NetOutgoingMessageQueue = new Queue<Lidgren.Network.NetOutgoingMessage>();

        public Lidgren.Network.NetConnection m_netConnect_pClient;
        /// <summary>
        /// Heartbeat countdown in seconds; it starts at 30 for first contact, and resetheart
        /// refills it to 10.
        /// </summary>
        float m_heart_time = 30;
        public float m_heartTime = 0;
        public int m_GetGoldnum;


        public int m_allKillNum = 0;
        public int m_ContinuousKillNum = 0;
        public int m_deathnum = 0;
        public int m_ContinuoudeathNum = 0;

        public bool m_isMvp = false;
        public bool m_isSvp = false;

        public E_WeaponType m_WeaponJIangli;
        public int m_LadderScoreChange;

        /// <summary>
        /// Set by onClose; once it is true, SetWeaponJIangli grants nothing.
        /// </summary>
        public bool m_IsTaopao = false;


        public void Writtenpackage(Lidgren.Network.NetOutgoingMessage Msg)
        {
            // Reads the leading Int16 of the queued message and records it, with the message's bit
            // length, in netAnalysis before queuing.
            short i = Msg.ReadInt16();
            netAnalysis.getMe().setdata(i, Msg.LengthBits);
            m_NetOutgoingMessageQueue.Enqueue(Msg);
        }
        public Lidgren.Network.NetOutgoingMessage createOutMessage()
        {
            if (Singleton<M4v4ServerMgr>.getMe().m_p2pNet_M4v4 != null)
            {
                return Singleton<M4v4ServerMgr>.getMe().m_p2pNet_M4v4.CreateMessage();
            }
            return null;
        }
        public Lidgren.Network.NetOutgoingMessage createOutMessage(int size)
        {
            if (Singleton<M4v4ServerMgr>.getMe().m_p2pNet_M4v4 != null)
            {
                return Singleton<M4v4ServerMgr>.getMe().m_p2pNet_M4v4.CreateMessage(size);
            }
            return null;
        }


        public bool loop_SendMsg()
        {
            netAnalysis.getMe().loop_count();

            if (m_NetOutgoingMessageQueue.Count != 0)
            {
                Lidgren.Network.NetOutgoingMessage Msg = createOutMessage();

                // With no peer to create messages, the queue is dropped rather than kept for a
                // later frame.
                if (Msg == null)
                {
                    m_NetOutgoingMessageQueue.Clear();
                    return false;
                }
                // A leading zero Int16 comes first, then every queued message is appended with
                // Write_group, so the client receives one combined packet per frame.
                Msg.Write((Int16)0);
                while (m_NetOutgoingMessageQueue.Count > 0)
                {
                    Lidgren.Network.NetOutgoingMessage i = m_NetOutgoingMessageQueue.Dequeue();
                    int b = Msg.Write_group(i);
                }
                sendMsg(Msg);
            }

            // Returns true once the countdown passes zero, for example 10 s after the last
            // resetheart with no further call; the queue is still flushed on that frame.
            m_heart_time -= UnityEngine.Time.deltaTime;
            if (m_heart_time < 0)
            {
                return true;
            }
            return false;
        }
        public Lidgren.Network.NetSendResult sendMsg(Lidgren.Network.NetOutgoingMessage msg)
        {
            // With no connection nothing is sent, yet the result still reports Sent.
            if (m_netConnect_pClient == null) return Lidgren.Network.NetSendResult.Sent;
            Lidgren.Network.NetSendResult Result = Singleton<M4v4ServerMgr>.getMe().m_p2pNet_M4v4.SendMessage(msg, m_netConnect_pClient, Lidgren.Network.NetDeliveryMethod.ReliableOrdered);
            // Flushing right away pushes the packet out this frame instead of waiting for the
            // library's own send cycle.
            Singleton<M4v4ServerMgr>.getMe().m_p2pNet_M4v4.FlushSendQueue();
            return Result;
        }

        public void onClose()
        {
            if (m_netConnect_pClient != null)
            {
                m_netConnect_pClient.Disconnect(string.Empty);
                m_netConnect_pClient = null;
            }
            // The player is removed from the room and the other clients are told only after the
            // disconnect; m_IsTaopao stays true, so the end-of-match reward is withheld.
            m_IsTaopao = true;
            M4v4ServerRoomMgr.getMe().deletePlayer(this);
            M4v4ServerMsgPlayerExitPServer.getMe().SendPlayerExitToOtherClient(m_playid);
        }

        public void resetheart()
        {
            m_heart_time = 10;
        }

        public void BeKill()
        {
            m_deathnum++;
            m_ContinuousKillNum = 0;
        }

        public void BeKillOtherTeam()
        {
            // The death streak is capped at 3, so gold lost per death runs -1, -2, -3, -3 and so
            // on.
            m_ContinuoudeathNum++;
            if (m_ContinuoudeathNum >= 3)
            {
                m_ContinuoudeathNum = 3;
            }
            CalculateGold(0 - m_ContinuoudeathNum);
        }
        public void KillSelfTeamPlayer()
        {
            CalculateGold(-1);
        }

        public void KillOtherTeamPlayer()
        {
            m_allKillNum++;
            m_ContinuousKillNum++;
            // The kill streak is capped at 5: consecutive kills earn +1, +2, +3, +4, +5, +5, so
            // six kills in a row give 20.
            if (m_ContinuousKillNum >= 5)
            {
                m_ContinuousKillNum = 5;
            }
            CalculateGold(m_ContinuousKillNum);
            // A kill against the other team ends the death streak, while BeKill ends the kill
            // streak.
            m_ContinuoudeathNum = 0;
        }

        void CalculateGold(int goldchange)
        {
            // Gold only counts in a full match of 8 players; with fewer, the total is reset to 0
            // on every change.
            if (SingletonCurScene<M4v4Mgr>.getMe().m_CurGamePlayerNum < 8)
            {
                m_GetGoldnum = 0;
                return;
            }
            m_GetGoldnum += goldchange;

            // The running total is kept within -100..100.
            if (m_GetGoldnum < -100) {
                m_GetGoldnum = -100;
            }
            if (m_GetGoldnum >= 100)
            {
                m_GetGoldnum = 100;
            }
        }

        public void ChangeLadderScore(int ladderscore)
        {
            // The difference is stored before the old score is overwritten, e.g. 1000 to 1020
            // gives a change of 20; the absolute new score is what gets saved.
            m_LadderScoreChange = ladderscore - m_LadderScore;
            m_LadderScore = ladderscore;
            _4v4._4v4SaveScore.getMe().send(m_LadderScore,m_playid);
        }

        public void SetWeaponJIangli(E_WeaponType e_WeaponType)
        {
            if (m_IsTaopao)
            {
                m_WeaponJIangli = E_WeaponType.None;
                return;
            }
            m_WeaponJIangli = e_WeaponType;
            if (m_WeaponJIangli == E_WeaponType.None)
            {
                return;
            }
            // The reward is sent as the enum's name string; None sends nothing.
            _4v4._4v4ResultofAward.getMe().send(m_WeaponJIangli.ToString(), m_playid);
        }

        public void SendGold()
        {
            // A zero total is not reported; negative totals are sent as they are.
            if (m_GetGoldnum == 0) {
                return;
            }

            _4v4._4v4SaveGold.getMe().send(m_playid,m_GetGoldnum);

        }
    }
}
