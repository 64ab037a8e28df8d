/*
 * Base for messages sent over _4v4LSWebsocketMgr. Subclasses override handle for incoming JSON and
 * loop for periodic work, and sendData hands a string to the websocket manager.
 */
using Newtonsoft.Json.Linq;
namespace _4v4
{
    /// <summary>
    /// 4v4 房间服务器与 4v4 管理服务器之间的消息基类（_4v4LSWebsocketMgr）
    /// </summary>
    class _4v4LSBaseMsg
    {
        public e_baseMsg m_e_type = e_baseMsg.e_basemsg_none;
        public virtual void handle(JObject jo) { }
        public virtual void loop() { }
        public virtual void sendData(string data)
        {
            _4v4LSWebsocketMgr.getMe().send(data);
        }
    }
}
