/*
 * Broadcasts a kill event to all clients. It carries both teams' kill totals, the killer's id and
 * kill counts, the weapon used, and the victim's id and death count.
 */
using Lidgren.Network;
using UnityEngine;
using MSCommon;
namespace Mode4v4
{
    class M4v4ServerMsgPlayerDeadUpdate : base4v4ServerMsg
    {
        static M4v4ServerMsgPlayerDeadUpdate Instance;
		public M4v4ServerMsgPlayerDeadUpdate()
		{
			m_e_type = MSCommon.Mode4v4ServerMessageType.PlayerDeadUpdate;
		}
		
		public static M4v4ServerMsgPlayerDeadUpdate getMe()
		{
            if (Instance == null)
		    {
                Instance = new M4v4ServerMsgPlayerDeadUpdate();
		    }
            return Instance;
		}
        
		public override void shutdown()
		{
            Instance=null;
		}
        /// <summary>
        /// Every field, including the weapon type, is written as a 32-bit int after the short type
        /// header, in parameter order.
        /// </summary>
        public void SendDeadUpdate(int RedAllKillNum, int BlueAllKillNum, int KillPlayerid, int killnum, int Continuouskillnum, E_WeaponType e_WeaponType, int BeKillPlayerid, int deathNum)
        {
            NetOutgoingMessage msg = createOutMessage();
            msg.Write((short)(int)m_e_type);
            msg.Write(RedAllKillNum); //红方击杀总数
            msg.Write(BlueAllKillNum);// 蓝方击杀总数
            msg.Write(KillPlayerid); //玩家id 
            msg.Write(killnum); // 玩家击杀数
            msg.Write(Continuouskillnum); // 玩家连续击杀数
            msg.Write((int)e_WeaponType); // 击杀到的武器id
            msg.Write(BeKillPlayerid); // 死亡玩家id
            // deathNum is written last, directly after the victim's id.
            msg.Write(deathNum);
            sendMsgToAll(msg,false);
        }
    }

}
