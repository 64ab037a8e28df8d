/*
 * Base for messages sent through websocketMgr; subclasses override handle, loop and sendData as
 * needed.
 */
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    /// <summary>
    /// 房间服务器与登录服务器之间的消息基类（websocketMgr）
    /// </summary>
    class baseMsg
    {
        public e_baseMsg m_e_type = e_baseMsg.e_basemsg_none;
        /// <summary>
        /// By default handle and loop do nothing.
        /// </summary>
        public virtual void handle(JObject jo) { }
        public virtual void loop() { }
        public virtual void sendData(string data)
        {
            websocketMgr.getMe().send(data);
        }
    }
}
