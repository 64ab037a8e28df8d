/*
 * Base class of the websocket message types. Each subclass stores its enum type in m_e_type,
 * overrides handle for replies and, through sendData, sends its JSON text over the shared
 * playerwebsocketMgr instance. The base class also has a BinaryFormatter pair for turning objects
 * into bytes and back.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Newtonsoft.Json.Linq;
namespace MasterServer {
    class basePlayerMsg {
        /// <summary>
        /// Starts as e_basemsg_none; each subclass constructor overwrites it with its own type.
        /// </summary>
        public e_basePlayerMsg m_e_type = e_basePlayerMsg.e_basemsg_none;
        public basePlayerMsg() { }
        public virtual void handle(JObject jo) { }
        public virtual void loop() { }
        public virtual void sendData(string data) {
            // Goes through the shared websocket manager singleton, so every message type uses one
            // connection.
            playerwebsocketMgr.getMe().send(data);
        }
        public virtual void SendDataSync(string data)
        {
            // Same path as sendData, but through the manager's sendSync.
            playerwebsocketMgr.getMe().sendSync(data);
        }
        public static byte[] ObjectToBytes(Object obj) {
            using (MemoryStream ms = new MemoryStream()) {
                // A byte array made here is read back by BytesToObject; both sides use
                // BinaryFormatter.
                IFormatter formatter = new BinaryFormatter();
                formatter.Serialize(ms, obj);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// 序列化和反序列C#对象
        /// </summary>
        public static object BytesToObject(byte[] Bytes) {
            using (MemoryStream ms = new MemoryStream(Bytes)) {
                IFormatter formatter = new BinaryFormatter();
                return formatter.Deserialize(ms);
            }
        }
    }
}
