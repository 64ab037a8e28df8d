/*
 * One row of the room list, filled by _4v4GetRoomList from the data array.
 */
namespace MasterServer
{
    /// <summary>
    /// 4v4 房间列表的一行
    /// </summary>
    public class _4v4roomInfo
    {
        public string id;
        public string name;
        public int playerSize;
        public string touxiang;
        /// <summary>
        /// Stays empty when a row has no mima field.
        /// </summary>
        public string mima = string.Empty;
        public bool isfight;
    }
}
