/*
 * Holds the room's players in m_roomplayerMap, keyed by player id, and gives the handlers lookup,
 * add and remove. getMe and reset swap in a new empty manager. shutdown closes every player, last
 * index first, and then resets.
 */
using Lidgren.Network;
using MSCommon;
using PSERVER;
using System.Collections.Generic;
using UnityEngine;

namespace Mode4v4
{
    internal class M4v4ServerRoomMgr
    {
        public gameMap<int, M4v4ServerRoomPlayer> m_roomplayerMap = new gameMap<int, M4v4ServerRoomPlayer>();

        private static M4v4ServerRoomMgr g_roomMgr;
        public bool m_loginRoom = false;
        public string m_roomId;
        public M4v4ServerRoomMgr()
        {
        }

        public static M4v4ServerRoomMgr getMe()
        {
            if (g_roomMgr == null)
            {
                M4v4ServerRoomMgr.reset();
            }
            return g_roomMgr;
        }

        public void shutdown()
        {
            for (int i = m_roomplayerMap.Count - 1; i >= 0; i--)
            {
                m_roomplayerMap.getDataByIndex(i).onClose();
            }
            M4v4ServerRoomMgr.reset();
        }

        public static void reset()
        {
            g_roomMgr = new M4v4ServerRoomMgr();
        }

        /// <summary>
        /// A duplicate id is ignored. A new player is added and reported to the login server with
        /// CommonConstants.m_roomId as a string.
        /// </summary>
        public void addPlayer(M4v4ServerRoomPlayer _roomplayer)
        {
            M4v4ServerRoomPlayer _roomplayer2 = getPlayer(_roomplayer.m_playid);
            if (_roomplayer2 != null)
            {
                return;
            }
            m_roomplayerMap.Add(_roomplayer.m_playid, _roomplayer);
            MasterServer.msgplayAdd_LoginServer.getMe().send(_roomplayer.m_playid,  ""+ CommonConstants.m_roomId);
        }

        /// <summary>
        /// Ignores null. Removing the last player shuts the whole room down through M4v4ServerMgr.
        /// </summary>
        public void deletePlayer(M4v4ServerRoomPlayer _roomplayer)
        {
            if (_roomplayer == null)
            {
                return;
            }

            if (m_roomplayerMap.ContainsKey(_roomplayer.m_playid))
            {
                m_roomplayerMap.Remove(_roomplayer.m_playid);
            }
           
            if (m_roomplayerMap.Count == 0)
            {
                Singleton<M4v4ServerMgr>.getMe().shutdown();
            }
        }

        /// <summary>
        /// Unlike the overload above, this removes by id without the empty-room shutdown.
        /// </summary>
        public void deletePlayer(int playid)
        {
            m_roomplayerMap.Remove(playid);
        }

        public M4v4ServerRoomPlayer getPlayer(int _playid)
        {
            M4v4ServerRoomPlayer _roomplayer;
            // Returns null when the id is not in the map; every caller here checks for that.
            m_roomplayerMap.TryGetValue(_playid, out _roomplayer);
            return _roomplayer;
        }

        public int getPlayerNum()
        {
            return m_roomplayerMap.Count;
        }

        public static bool isServer()
        {
            return CommonConstants.isServer;
        }
       

    }
}
