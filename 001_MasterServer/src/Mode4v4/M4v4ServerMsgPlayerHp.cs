/*
 * Broadcasts a player's new hit points together with what caused the change.
 */
using Lidgren.Network;
using UnityEngine;
using MSCommon;

namespace Mode4v4
{
    internal class M4v4ServerMsgPlayerHp : base4v4ServerMsg
    {
        private static M4v4ServerMsgPlayerHp Instance;

        public M4v4ServerMsgPlayerHp()
        {
            m_e_type = Mode4v4ServerMessageType.PlayerHP;
        }

        public static M4v4ServerMsgPlayerHp getMe()
        {
            if (Instance == null)
            {
                Instance = new M4v4ServerMsgPlayerHp();
            }

            return Instance;
        }

        public override void shutdown()
        {
            Instance = null;
        }

        /// <summary>
        /// Wire order after the Int16 type is: Int32 player id, Int32 hp, one byte attack object
        /// type, Int32 attacker id, Int32 weapon type. Note that player id goes first, although hp
        /// is the first parameter. The defaults let callers send a plain hp change.
        /// </summary>
        public void SendHp(int hp, int playerid, E_AttackObjType e_AttackObjType = E_AttackObjType.None, int AttackPlayerid = 0, E_WeaponType e_WeaponType = E_WeaponType.None)
        {
            NetOutgoingMessage outmsg = createOutMessage();
            outmsg.Write((short)m_e_type);
            outmsg.Write(playerid);
            outmsg.Write(hp);
            outmsg.Write((byte)e_AttackObjType);
            outmsg.Write(AttackPlayerid);
            outmsg.Write((int)e_WeaponType);

            sendMsgToAll(outmsg, true);
        }
    }
}
