/*
 * Singleton room state for the player server: connected players keyed by playid, a parallel list
 * of their ids, and the room owner. Each loop_sendall call advances the idle-shutdown timer in
 * closeServer, then lets each player run its timers and send its queued output. addPlayer and
 * deletePlayer keep the map and the id list in step. They report joins to the login server and
 * exits to ServerMgr.
 */
using System;
using System.Collections.Generic;
using Lidgren.Network;
using UnityEngine;
namespace PSERVER
{
    class pServerRoomMgr
    {
        static pServerRoomMgr g_roomMgr;

        public gameMap<int, pServerRoomPlayer> m_roomplayerMap = new gameMap<int, pServerRoomPlayer>();
        public bool m_loginRoom = false;
        public pServerRoomPlayer m_roomOwerPlayer;
        public string m_roomId;

        public List<int> roomPlayerIndex = new List<int>();


        closeServer m_closeServer;
        public pServerRoomMgr()
        {

        }

        /// <summary>
        /// reset both creates and initializes the instance, so m_closeServer exists before
        /// loop_sendall uses it.
        /// </summary>
        public static pServerRoomMgr getMe()
        {
            if (g_roomMgr == null)
            {
                reset();
            }
            return g_roomMgr;
        }

        /// <summary>
        /// Replaces the singleton with a fresh, empty instance; any code still holding the old one
        /// keeps the old state.
        /// </summary>
        public void shutdown()
        {
            reset();
        }

        public static void reset()
        {
            g_roomMgr = new pServerRoomMgr();
            g_roomMgr.init();
        }

        
        public void loop_sendall()
        {
            m_closeServer.Update();
            // The pass stops at the first player whose loop_SendMsg returns true, meaning its idle
            // time ran out; later players wait for the next call.
            for (int i = 0; i < m_roomplayerMap.Count; i++)
            {
                if (m_roomplayerMap.getDataByIndex(i).loop_SendMsg())
                {

                    return;
                }
            }
        }

        public void addPlayer(pServerRoomPlayer _roomplayer)
        {
            // A playid already present is ignored, with no logging or notification.
            pServerRoomPlayer p = getPlayer(_roomplayer.m_playid);
            if (p != null)
            {
                return;
            }

            m_roomplayerMap.Add(_roomplayer.m_playid, _roomplayer);
            roomPlayerIndex.Add(_roomplayer.m_playid);
            logMgr.log("当前玩家连接数：" + m_roomplayerMap.Count);

            // The room id sent comes from ServerMgr, not from m_roomId.
            MasterServer.msgplayAdd_LoginServer.getMe().send(_roomplayer.m_playid, "" + Singleton<ServerMgr>.getMe().m_roomId);

       
        }
        public void deletePlayer(pServerRoomPlayer _roomplayer)
        {
            if (_roomplayer == null)
            {
                return;
            }
            if (m_roomplayerMap.ContainsKey(_roomplayer.m_playid))
            {
                m_roomplayerMap.Remove(_roomplayer.m_playid);
                roomPlayerIndex.Remove(_roomplayer.m_playid);
            }
            // Called even when the player was not in the map.
            Singleton<ServerMgr>.getMe().exitloop();
        }
        public pServerRoomPlayer getPlayer(int _playid)
        {
            pServerRoomPlayer p ;
            m_roomplayerMap.TryGetValue(_playid, out p);
            return p;
        }
        public int getPlayerNum()
        {
            return m_roomplayerMap.Count;
        }
        public void setServer(pServerRoomPlayer _pServerRoomPlayer)
        {
            m_roomOwerPlayer = _pServerRoomPlayer;
        }
        public void resetServer()
        {
            m_roomOwerPlayer = null;

        }
        /// <summary>
        /// Reflects the global CommonConstants flag, not whether an owner is set.
        /// </summary>
        public bool isServer()
        {
            return CommonConstants.isServer;
        }

        public int getServerPlayid()
        {
            // Returns -1 when no owner has been set.
            if(m_roomOwerPlayer == null)
            {
                return -1;
            }
            return m_roomOwerPlayer.m_playid;
        }
        public bool isLogin()
        {
            return false;
        }

        public void init()
        {
            m_closeServer = new closeServer();
        }

        public void loop()
        {

        }
    }
}
