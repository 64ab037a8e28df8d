/*
 * Handles map changes on the server side. pServerMsgChangeMap.chanagemap stores the scene name in
 * pClientRoomMgr, where pServerMsgGetMapInfo later reads it, and then loads the scene; the load
 * callback spawns a prefab and sends pClientMsgCreatePlayer. pServerMsgChangeMapOver collects each
 * player's acknowledgement and sends a confirmation after a wait.
 */
using Lidgren.Network;
using MSCommon;
using PCommon;

namespace PSERVER
{
    class pServerMsgChangeMap : basePServerMsg
    {
        static pServerMsgChangeMap Instance;

        public pServerMsgChangeMap()
        {
            // 服务器返回
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_server_ChangeMap;
        }

        public static pServerMsgChangeMap getMe()
        {
            if (Instance == null)
            {
                Instance = new pServerMsgChangeMap();
            }

            return Instance;
        }

        /// <summary>
        /// The name is stored before the load is requested. The first argument is only passed
        /// through to ScenesMgr.
        /// </summary>
        public void chanagemap(string chanagesceneType, string senceName)
        {
            logMgr.log("pServerMsgChangeMap chanageScene  !" + senceName);
            Singleton<pClientRoomMgr>.Instance.m_sceneName = senceName;
            Singleton<ScenesMgr>.Instance.chanageScene(chanagesceneType, senceName, E_SceneType.e_home_scene, OnLoadSceneCallback); 
        }

        public void OnLoadSceneCallback()
        {
            PrefabsMgr.getMe().createSpinePrefab("readGo",new UnityEngine.Vector3(0,0,0),UnityEngine.Quaternion.identity);
            pClientMsgCreatePlayer.getMe().Send();
        }

        public override void handle(NetIncomingMessage msg)
        {
            sendMsgToAll(msg, true);
        }
    }


    class pServerMsgChangeMapOver : basePServerMsg
    {
        static pServerMsgChangeMapOver Instance;
        public float m_waitingtime = 0;
        /// <summary>
        /// This is the number of seconds loop waits before it confirms. The test is strictly
        /// greater, so with the default of 3 the confirmation goes out on the first call after more
        /// than 3 seconds have built up.
        /// </summary>
        public float m_waitingtimelen = 3;
        /// <summary>
        /// Becomes 1 once the confirmation has gone out. While it is 1, loop does nothing and
        /// handle replies immediately.
        /// </summary>
        public int m_chanagescene = 0;
        public pServerMsgChangeMapOver()
        {
            // 服务器返回
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_changemapover;
        }

        public static pServerMsgChangeMapOver getMe()
        {
            if (Instance == null)
            {
                Instance = new pServerMsgChangeMapOver();
            }

            return Instance;
        }

        override public void loop()
        {
            if (m_chanagescene == 1)
            {
                return;
            }


            m_waitingtime = m_waitingtime + UnityEngine.Time.deltaTime;


            
            if (m_waitingtime>m_waitingtimelen)
            {
                m_chanagescene = 1;
                m_waitingtime = 0;
                //发送确认 消息
                for (int i = 0; i < pServerRoomMgr.getMe().m_roomplayerMap.Count; i++)
                {
                    var _play = pServerRoomMgr.getMe().m_roomplayerMap.getDataByIndex(i);
                    if (_play.m_ischangeok)
                    {
                        NetOutgoingMessage _sendMessage = createOutMessage();
                        _sendMessage.Write((short)m_e_type);
                        sendMsg(_play.m_playid, _sendMessage);
                    }
                }
            }

           
            
        }
        
        override public void handle(NetIncomingMessage msg)
        {
            int _playid = msg.ReadInt32();
            pServerRoomPlayer _player =  pServerRoomMgr.getMe().getPlayer(_playid);
            // Ids that are not in the room are ignored and get no reply.
            if (_player==null)
            {
                return;
            }


            _player.m_ischangeok = true;


            if (m_chanagescene == 1)
            {
                NetOutgoingMessage _sendMessage = createOutMessage();
                _sendMessage.Write((short)m_e_type);
                sendMsg(_playid, _sendMessage);
            }
           

        }
    }
}
