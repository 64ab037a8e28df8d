/*
 * Tracks players who set the guaji flag and removes those who keep it for 180 seconds. handle
 * reads a player id and a bool and stores the bool on the room player. True records the current
 * Time.time in GuajiDic, while false removes the entry and sets m_bComing_half. loop calls
 * pServerMsgPlayerExitPServer.exit for an entry at least 180 s old and removes it. An entry
 * recorded at 50 s is removed on the first loop at or after 230 s.
 */
using System.Collections.Generic;
using MSCommon;
using Lidgren.Network;
using UnityEngine;

namespace PSERVER
{
    class pServerMsgSendGuaji : basePServerMsg
    {
        static pServerMsgSendGuaji g_msglogin = null;

        /// <summary>
        /// Maps player id to the Time.time at which that player set the flag.
        /// </summary>
        public gameMap<int, float> GuajiDic = new gameMap<int, float>();

        public pServerMsgSendGuaji()
        {
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_sendguaji;
        }
        public static pServerMsgSendGuaji getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new pServerMsgSendGuaji();
            }
            return g_msglogin;
        }

        public override void loop()
        {
            for(int i=0;i<GuajiDic.Count;i++)
            {
                float timelap = GuajiDic.getDataByIndex(i);
                int id = GuajiDic.getKeyByIndex(i);
                if(Time.time >= timelap + 180f)
                {
                    pServerMsgPlayerExitPServer.getMe().exit(id);
                    GuajiDic.Remove(id);
                    // Returning right after Remove means at most one player is removed per call,
                    // and the loop never carries on over an index that Remove has shifted.
                    return;
                }
            }        
        }

        public override void handle(NetIncomingMessage msg)
        {
            int playid = msg.ReadInt32();
            bool isguaji = msg.ReadBoolean();
            pServerRoomPlayer sendPlayer = pServerRoomMgr.getMe().getPlayer(playid);
            if (sendPlayer == null)
            {
                return;
            }
            sendPlayer.m_isguaji = isguaji;

            if (isguaji)
            {
                // AddOrReplace means sending true again restarts that player's 180-second count.
                GuajiDic.AddOrReplace(playid, Time.time);
            }
            else
            {
                if (GuajiDic.ContainsKey(playid))
                {
                    GuajiDic.Remove(playid);
                }
                sendPlayer.m_bComing_half = true;
            }         
        }

    }
  
}
